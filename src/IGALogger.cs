/// <summary>
/// Logging contract for plain messages and for each request's start, success, or failure with error
/// text.
/// </summary>
interface IGALogger
{
	void log(string data);
	void logStartRequest(string url);
	void logSuccessfulRequest(string url);
	void logFailedRequest(string url, string error);
}
