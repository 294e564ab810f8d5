/// <summary>
/// 监听器的Adapter</summary>
public class ChangeAdapter : ChangeListener
{
	/// <summary>
	/// 无参数事件*/
	public virtual void change (object source, int type)
	{
	}

	/// <summary>
	/// 整数参数 1*/
	public virtual void change (object source, int type, int value)
	{
	}

	/// <summary>
	/// 整数参数 2*/
	public virtual void change (object source, int type, int v1, int v2)
	{
	}

	/// <summary>
	/// 整数参数 3*/
	public virtual void change (object source, int type, int v1, int v2, int v3)
	{
	}

	/// <summary>
	/// Object参数 1*/
	public virtual void change (object source, int type, object value)
	{
	}

	/// <summary>
	/// Object参数 2*/
	public virtual void change (object source, int type, object v1, object v2)
	{
	}

	/// <summary>
	/// Object参数 3*/
	public virtual void change (object source, int type, object v1, object v2, object v3)
	{
	}

}//class
