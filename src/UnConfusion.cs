/// <summary>
/// Declares two attribute types, each with only an empty constructor.
/// </summary>
public class UnConfuse : System.Attribute
{
    public UnConfuse()
    {

    }
}

public class UnConfuseAll : System.Attribute
{
    public UnConfuseAll()
    {

    }
}
