/*
 * Names feature areas, from panel selection and the CAD viewport to part saving and settings, as
 * debug categories.
 */
namespace FendeVio.Core.Infrastructure.Diagnostics;

public enum DebugCategory
{
    PanelSelection,
    DrawingBehaviors,
    CadViewport,
    Editor,
    CoverPage,
    FramingSystems,
    Reports,
    Utils,
    Metalogic,
    Debug,
    AllErrors,
    ConditionsAndAlerts,
    NovaTable,
    ExcelTable,
    PartCalculation,
    ProcessPart,
    SaveParts,
    Settings
}
