/// <summary>
/// Implements IGALogger with empty bodies, so every log and request call does nothing.
/// </summary>
public class GAEmptyLogger : IGALogger
{
	public GAEmptyLogger()
	{
	}
	
	public void log(string data)
	{
	}
	
	public void logStartRequest(string url)
	{
	}
	
	public void logSuccessfulRequest(string url)
	{
	}
	
	public void logFailedRequest(string url, string error)
	{
	}
}
