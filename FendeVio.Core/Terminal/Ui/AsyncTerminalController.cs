// Stand-in: the host terminal's controller is not in these files. This keeps only what the
// metalogic calls, posting a system message, and holds the messages so the host (or a test)
// can read them.
namespace FendeVio.Terminal.Ui;

/// <summary>The terminal that commands report back to.</summary>
public class AsyncTerminalController
{
    private readonly List<(MessageTier Tier, string Message)> _systemMessages = [];

    /// <summary>The system messages posted so far, oldest first.</summary>
    public IReadOnlyList<(MessageTier Tier, string Message)> SystemMessages => _systemMessages;

    public void PostSystemMessage(MessageTier tier, string message) => _systemMessages.Add((tier, message));
}
