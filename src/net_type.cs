/// <summary>
/// Implicit values, so NORMAL is 0 and IMAGE is 4.
/// </summary>
public enum net_type
{
	NORMAL,          //标准的get或者post
	XML_DATA,         //xml格式的串
    AMF_POST,       //amf数据的post
    JSON_DATA,       //json格式的串
    IMAGE
}
