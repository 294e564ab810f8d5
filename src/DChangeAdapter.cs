/// <summary>
/// 监听器的Adapter</summary>
public class DChangeAdapter : ChangeAdapter, DChangeListener
{
	/// <summary>
	/// double参数 1*/
	public virtual void change (object source, int type, double value)
	{
	}

	/// <summary>
	/// double参数 2*/
	public virtual void change (object source, int type, double v1, double v2)
	{
	}

	/// <summary>
	/// double参数 3*/
	public virtual void change (object source, int type, double v1, double v2, double v3)
	{
	}

	/// <summary>
	/// long参数 1*/
	public virtual void change (object source, int type, long value)
	{
	}

	/// <summary>
	/// long参数 2*/
	public virtual void change (object source, int type, long v1, long v2)
	{
	}

	/// <summary>
	/// long参数 3*/
	public virtual void change (object source, int type, long v1, long v2, long v3)
	{
	}

}//class
