/*
 * An exception for HTTP connection failures that carries an integer error code, such as
 * INNER_EXCEPTION or TIME_OUT, read back with getErrorCode.
 */
using System;

[System.Serializable]
public class HttpConnectException : Exception
{
	public const int INNER_EXCEPTION = 1;
	public const int TIME_OUT = 2;
	private int errorCode;

	public HttpConnectException (string message, int errorCode,
	                             Exception innerException)
			: base(message, innerException)
	{
		this.errorCode = errorCode;
	}

	/// <summary>
	/// Leaves the inner exception null.
	/// </summary>
	public HttpConnectException (string message, int errorCode) : this(message, errorCode, null)
	{
	}

	private HttpConnectException ()
	{
	}

	public int getErrorCode ()
	{
		return errorCode;
	}
}
