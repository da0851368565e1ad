using RENLABEX.Game;
public class NewVersionInfo
{
    public string capacity;    //总量  
    public string cdnurl;      //cdnURL
    /// <summary>
    /// All fields are strings, including the size in capacity.
    /// </summary>
    public string clientversion; // client version
    public string md5;           // md5 code
 
}
