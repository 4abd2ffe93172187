namespace FendeVio.Models;

/// <summary>A client-side event passed to <c>IErrorLogger.LogClientEvent</c>.</summary>
public class ClientEventLog
{
}
