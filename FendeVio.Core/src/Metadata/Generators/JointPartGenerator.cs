using FendeVio.Core.Processing;
using FendeVio.Core.Processing.JobAlerts;
using FendeVio.Models;

namespace FendeVio.Core.Metadata.Generators;

/// <summary>Adds the hardware of an elevation's joints to its miscellaneous parts.</summary>
public class JointPartGenerator
{
    private readonly IErrorListService _errorList;

    /// <summary>The job is taken as the cut-list generator hands it in; the joints need only the
    /// metadata and the job's parts.</summary>
    public JointPartGenerator(IErrorListService errorList, Job job)
    {
        _errorList = errorList;
    }

    /// <summary>
    /// Each part of each joint becomes a counted miscellaneous part, named after the kind of
    /// joint; joints add no cuts. A part with no number (JOB_002), a number not in the job
    /// (JOB_001) or a part that is not counted (FRAME-08) is reported once and skipped.
    /// </summary>
    public void GenerateJointIntersectionParts(ElevationMetadata elevationMetadata, Dictionary<string, Part> jobParts, List<CutListItem> cuts, List<MiscPartListItem> miscParts, Elevation elevation)
    {
        foreach (var joint in elevationMetadata.Joints)
        {
            var component = ComponentName(joint);
            foreach (var part in joint.Parts)
            {
                if (string.IsNullOrEmpty(part.PartNumber))
                {
                    _errorList.TryAddDistinctError(elevation.Id, JobError.PartNumberMissing, ErrorSeverity.Error, component, component);
                }
                else if (!jobParts.TryGetValue(part.PartNumber, out var jobPart))
                {
                    _errorList.TryAddDistinctError(elevation.Id, JobError.PartNotInJob, ErrorSeverity.Error, $"{part.PartNumber}|{component}", part.PartNumber, component);
                }
                else if (jobPart.Handling != PartHandling.Counted)
                {
                    _errorList.TryAddDistinctError(elevation.Id, FrameAlerts.ComponentPartIsWrongHandlingType, ErrorSeverity.Error, component, jobPart.PartNumber, component, PartHandling.Counted.ToString(), jobPart.Handling.ToString());
                }
                else
                {
                    miscParts.Add(new MiscPartListItem { PartNumber = jobPart.PartNumber, Quantity = part.Quantity, Component = component });
                }
            }
        }
    }

    /// <summary>"Member Joint", "Edge Joint", or the receptor's joint such as
    /// "HeadReceptor Joint".</summary>
    private static string ComponentName(MetaJoint joint) => joint.Type switch
    {
        JointType.MemberToMember => "Member Joint",
        JointType.Edge => "Edge Joint",
        _ => $"{joint.ReceptorType?.ToString() ?? "Receptor"} Joint",
    };
}
