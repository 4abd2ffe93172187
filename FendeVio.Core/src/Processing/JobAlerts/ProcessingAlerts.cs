namespace FendeVio.Core.Processing.JobAlerts
{
    using System.Collections.Generic;

    /// <summary>Alerts raised while elevation commands are applied. No command alert is raised
    /// by this library yet.</summary>
    public static class CommandAlerts
    {
        public static Dictionary<string, string> ErrorMessages = new Dictionary<string, string>();

        public static Dictionary<string, string> ResolutionMessages = new Dictionary<string, string>();
    }

    /// <summary>Alerts raised while cuts are generated from the metadata.</summary>
    public static class CutGenerationAlert
    {
        public const string SplicePartHasNoExactLength = "CUT-03";

        public static Dictionary<string, string> ErrorMessages = new Dictionary<string, string>()
        {
            { SplicePartHasNoExactLength, "Splice part {0} of {1} needs an exact length greater than zero." },
        };

        public static Dictionary<string, string> ResolutionMessages = new Dictionary<string, string>()
        {
            { SplicePartHasNoExactLength, "Enter an exact length for splice part {0} in {1}, or make the part counted." },
        };
    }
}
