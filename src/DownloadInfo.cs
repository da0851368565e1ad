/*
 * Plain holder for one download's URL, error text, received bytes and path.
 */
using UnityEngine;

public class DownloadInfo 
{
	public string m_Url;
	public string m_Error;
	public byte[] m_Data;
	public string m_Path;
}
