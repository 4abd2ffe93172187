/*
 * Defines alert codes for entrances, frames and glass as string constants. Each constant is paired
 * with a message template in its class's ErrorMessages and a resolution text in
 * ResolutionMessages, both keyed by the constant itself. Every constant declared here has an entry
 * in both dictionaries of its class. Templates use composite-format slots such as {0}, whose count
 * and order differ from code to code, and some resolutions are empty strings.
 */
namespace FendeVio.Core.Processing.JobAlerts
{
    using System.Collections.Generic;

    /// <summary>
    /// Entrance codes run from ENTRANCE-01 to ENTRANCE-13.
    /// </summary>
    public static class EntranceAlerts
    {
        /// <summary>
        /// Template slots: {0} is the start panel, and {1} is appended text.
        /// </summary>
        public const string EntranceTallerThanFrame = "ENTRANCE-01";
        /// <summary>
        /// Codes 02, 04 and 11 have no slots, so their text reads as written.
        /// </summary>
        public const string EntranceMustBeSubframeWhenPartOfSystemWithPressurePlates = "ENTRANCE-02";
        /// <summary>
        /// Template slots: {0} is the start panel and {1} the end panel.
        /// </summary>
        public const string EntrancePanelsSelectionInvalid = "ENTRANCE-03";
        public const string PunchedOpeningWithTransomFrameTypeIsIncongruent = "ENTRANCE-04";
        /// <summary>
        /// Template slots: {0} is the start panel, {1} the entrance's default profile and {2} the
        /// framing system profile. Its resolution is an empty string.
        /// </summary>
        public const string EntranceAndFSProfilesAreDifferent = "ENTRANCE-05";
        /// <summary>
        /// Both the message and the resolution use {0} and {1} as the first and last panel, so the
        /// same two values fill each.
        /// </summary>
        public const string EntranceCanNotBeAddedToFixedWidthPanels = "ENTRANCE-06";
        /// <summary>
        /// Codes 07 and 08 both take only {0}, the start panel.
        /// </summary>
        public const string DoorJambHasNoFlatFillerAssembly = "ENTRANCE-07";
        public const string DoorJambHasNoSideliteFiller = "ENTRANCE-08";
        /// <summary>
        /// The door frame and door leaf templates share one five-slot layout: {0} part, {1}
        /// configuration, {2} panel, {3} expected handling, {4} actual handling. Only the wording
        /// of the target differs.
        /// </summary>
        public const string DoorFrameWrongHandlingType = "ENTRANCE-09";
        public const string DoorLeafWrongHandlingType = "ENTRANCE-10";
        public const string PunchedOpeningCannotUseSubframes = "ENTRANCE-11";
        /// <summary>
        /// The template places {1} before {0} in the text, but {0} is still the start panel and {1}
        /// the entrance system ID, so arguments go panel first.
        /// </summary>
        public const string EntranceSystemNotFound = "ENTRANCE-12";
        /// <summary>
        /// {0} is the number of midrails that won't be drawn.
        /// </summary>
        public const string EquallySpacedMidRailsDoNotFit = "ENTRANCE-13";


        /// <summary>
        /// Collection-initializer entries are added one by one, so a second entry for the same code
        /// throws during static initialization and makes the whole class unusable.
        /// </summary>
        public static Dictionary<string, string> ErrorMessages = new Dictionary<string, string>()
        {
            {
                EntranceTallerThanFrame,
                "Entrance starting at panel {0} could not be added because it is taller than the frame height. {1}"
            },

            {
                EntranceMustBeSubframeWhenPartOfSystemWithPressurePlates,
                "Entrance could not be added. The door frame must be a subframe type when the framing system has pressure plates."
            },

            {
                EntrancePanelsSelectionInvalid,
                "The start or end panel of an entrance is invalid. Start panel {0}, End panel {1}."
            },

            {
                PunchedOpeningWithTransomFrameTypeIsIncongruent,
                "Punched Openings W/Transom can only support being of frame type Transom (w/ Transom Header)."
            },

            {
                EntranceAndFSProfilesAreDifferent,
                "The entrance frame starting in panel ({0}) has a different default profile ({1}) than the framing system profile ({2})."
            },

            {
                DoorJambHasNoSideliteFiller,
                "The entrance starting in panel ({0}) does not have sidelite/pocket filler configured. It's very likely you are missing extrusion material."
            },

            {
                DoorJambHasNoFlatFillerAssembly,
                "The entrance starting in panel ({0}) does not have flat filler configured (the jambs are currently open back)."
            },

            {
                EntranceCanNotBeAddedToFixedWidthPanels,
                "Entrance in panels ({0})-({1}) could not be added when all panels have a fixed width."
            },

            {
                DoorFrameWrongHandlingType,
                "The part '{0}' applied to the {1} configuration for the door frame of the entrance at panel {2} is expected to have handling type '{3}' but instead has handling type '{4}'."
            },

            {
                DoorLeafWrongHandlingType,
                "The part '{0}' applied to the {1} configuration for the door leaf of the entrance at panel {2} is expected to have handling type '{3}' but instead has handling type '{4}'."
            },

            {
                PunchedOpeningCannotUseSubframes,
                "Punched Opening elevations do not support Subframe type door configurations due to not using a framing system."
            },

            {
                EntranceSystemNotFound,
                "The entrance system with ID '{1}' could not be found for the entrance starting at panel {0}. The entrance may have been deleted or the job file is corrupted."
            },

            {
                EquallySpacedMidRailsDoNotFit,
                "Not all equally spaced midrails fit in the door glass opening. {0} midrail(s) will not be drawn."
            }
        };

        /// <summary>
        /// ENTRANCE-05 maps to an empty string, and ENTRANCE-06 is the only resolution here with
        /// format slots.
        /// </summary>
        public static Dictionary<string, string> ResolutionMessages = new Dictionary<string, string>()
        {
            {
                EntranceTallerThanFrame,
                "Change/Edit the frame height or entrance frame height until valid."
            },

            {
                EntranceMustBeSubframeWhenPartOfSystemWithPressurePlates,
                "Change/Edit the entrance frame to be type Subframe"
            },

            {
                EntrancePanelsSelectionInvalid,
                "Inspect the entrance in the entrance tooltab and correct panel selection."
            },
            {
                DoorJambHasNoSideliteFiller,
                "You can add filler in the \"Components\" tab of the door frame"
            },

            {
                DoorJambHasNoFlatFillerAssembly,
                "In the \"Components\" tab of the door frame you can add a flat filler assembly or select \"NO FILLER\"."
            },

            {
                PunchedOpeningWithTransomFrameTypeIsIncongruent,
                "This value can be altered by editing the door frame details under the entrances tooltab."
            },
            {
                EntranceAndFSProfilesAreDifferent,
                ""
            },

            {
                EntranceCanNotBeAddedToFixedWidthPanels,
                "Entrances require at least one panel without a fixed width panel. Try removing any fixed\"Width Panel Command\" in panels ({0})-({1})"
            },

            {
                DoorFrameWrongHandlingType,
                "Edit the part definition and change the handling or remove the part from the component of the door frame."
            },

            {
                DoorLeafWrongHandlingType,
                "Edit the part definition and change the handling or remove the part from the component of the door leaf."
            },

            {
                PunchedOpeningCannotUseSubframes,
                "Edit the door frame configuration to use another frame type setting."
            },

            {
                EntranceSystemNotFound,
                "Delete the entrance and re-add it using a valid entrance system, or check if the entrance system has been deleted from the job."
            },

            {
                EquallySpacedMidRailsDoNotFit,
                "Remove extra midrails or use a smaller midrail profile so they all fit between the top and bottom rails."
            }
        };
    }

    /// <summary>
    /// Codes are not declared in numeric order (FRAME-12 sits between FRAME-07 and FRAME-08); the
    /// string values, not their positions, identify each alert.
    /// </summary>
    public static class FrameAlerts
    {
        /// <summary>
        /// Template slots: {0} is the assembly, {1} the role whose profile was used instead and {2}
        /// that profile. Its resolution is an empty string.
        /// </summary>
        public const string AssemblyProfileIsZero = "FRAME-01";
        /// <summary>
        /// Template slots: {0} assembly, {1} profile, {2} reveal, {3} receptor profile. The text
        /// reports profile minus reveal exceeding the receptor, e.g. profile 3 and reveal 0.5 give
        /// 2.5, which exceeds a receptor of 2.
        /// </summary>
        public const string AssemblyProfileExceedsReceptorProfile = "FRAME-02";
        /// <summary>
        /// {0} is the assembly type that wasn't found, {1} the role whose profile backs the default
        /// and {2} that profile; the resolution reuses {0} as the type to create.
        /// </summary>
        public const string NoAssemblyFoundUsingDefault = "FRAME-03";
        /// <summary>
        /// Template slots: {0} assembly, {1} vertical trim, {2} profile.
        /// </summary>
        public const string ReceptorVerticalTrimGreaterThanProfile = "FRAME-05";
        /// <summary>
        /// Template slots: {0} assembly, {1} profile, {2} reveal; the text describes a profile
        /// smaller than the reveal.
        /// </summary>
        public const string RevealIsGreaterThanProfile = "FRAME-06";
        /// <summary>
        /// Template slots: {0} door frame, {1} start panel.
        /// </summary>
        public const string FillerAlongBulkheadHasNoFlatFillerAssembly = "FRAME-07";
        /// <summary>
        /// {0} is the door frame and {1} the start panel; {2} and {3} are written side by side
        /// before the word filler.
        /// </summary>
        public const string FillerPocketDepthNotMatched = "FRAME-12";
        /// <summary>
        /// Slots {0} through {3} are part, component, expected handling and actual handling. The
        /// message already contains the resolution wording, and the resolution entry repeats that
        /// last sentence.
        /// </summary>
        public const string ComponentPartIsWrongHandlingType = "FRAME-08";
        /// <summary>
        /// {0} is the framing system; like the code below, the message itself carries advice that
        /// its resolution restates.
        /// </summary>
        public const string AssemblyContainsInvalidMemberFaceCover = "FRAME-09";
        public const string AssemblyContainsInvalidMemberPressurePlate = "FRAME-10";
        /// <summary>
        /// {0} is the shared description, shown in quotes; the resolution is an empty string.
        /// </summary>
        public const string FramingSystemDescriptionsNotUnique = "FRAME-11";

        /// <summary>
        /// A duplicate key here throws during static initialization, as in every dictionary of this
        /// file.
        /// </summary>
        public static Dictionary<string, string> ErrorMessages = new Dictionary<string, string>()
        {
            {
                RevealIsGreaterThanProfile,
                "A assemblies ({0}) profile ({1}) is less than the reveal ({2}) which indicates that the head cuts length may not be figured properly for rakes."
            },

            {
                AssemblyProfileExceedsReceptorProfile,
                "The elevations framing system has continuous head/sill selected and the assemblies ({0}) profile ({1}) - reveal ({2}) is greater than the receptor profile ({3}) which pushes the recessed part of the head/sill beyond the receptor."
            },

            {
                AssemblyProfileIsZero,
                "The assembly ({0})'s profile is 0. In order to generate the drawing the ({1}) profile: ({2}) was used."
            },

            {
                NoAssemblyFoundUsingDefault,
                "An assembly of type ({0}) was not found in the framing systems components. In order to generate the drawing a default assembly was created using the ({1}) profile: ({2})."
            },

            {
                ReceptorVerticalTrimGreaterThanProfile,
                "The assembly ({0})'s Vertical Trim ({1}) is greater than its Profile ({2})."
            },
            {
                FillerAlongBulkheadHasNoFlatFillerAssembly,
                "The setting (Filler Along Bulkheads) is set to use (Flat Filler) in the door frame ({0}) starting in panel ({1}) but does not have a flat filler assembly to use. You can add one in the components tab of the door frame or instead in the same tab change the setting (Filler Along Bulkheads) to (No Filler) to make this warning go away."
            },
            {
                FillerPocketDepthNotMatched,
                "The door frame ({0}) starting in panel ({1}) needs a {2} {3} filler. The framing system has fillers for that role, but none match that depth."
            },
            {
                ComponentPartIsWrongHandlingType,
                "The part '{0}' is applied to the component '{1}' and is expected to have handling type '{2}' but instead has a handling type of '{3}'. Edit the part definition and change the handling or remove the part from the component of the framing system."
            },
            {
                AssemblyContainsInvalidMemberFaceCover,
                "A component has assembly parts applied to 'FC' (Face Covers) but 'Has Face Covers' is not checked for the Framing System '{0}'. To resolve, check the 'Has Face Covers' setting in the framing system view or modify the invalid assembly member."
            },
            {
                AssemblyContainsInvalidMemberPressurePlate,
                "A component has assembly parts applied to 'P' (Pressure Plates) but 'Has Pressure Plates' is not checked for the Framing System '{0}'."
            },
            {
                FramingSystemDescriptionsNotUnique,
                "Multiple Framing Systems on the job share the same Description, \"{0}\""
            }
        };

        /// <summary>
        /// FRAME-01 and FRAME-11 map to empty strings, and only FRAME-03 has a slot.
        /// </summary>
        public static Dictionary<string, string> ResolutionMessages = new Dictionary<string, string>()
        {
            {
                RevealIsGreaterThanProfile,
                "Profile and reveal can be adjusted in the head assembly component under elevation tooltab → edit framing system → components tab."
            },

            {
                AssemblyProfileExceedsReceptorProfile,
                "To correct this either the head reveal or profile can be decreased or increased. These can be adjusted in the head assembly and head receptor component under elevation tooltab → edit framing system → components tab."
            },
            {
                AssemblyProfileIsZero,
                ""
            },
            {
                NoAssemblyFoundUsingDefault,
                "Create a ({0}) Component under Edit Framing System → Components"
            },

            {
                ReceptorVerticalTrimGreaterThanProfile,
                "Reduce the assemblies Vertical Trim to be be equal to or less than the Profile."
            },
            {
                FillerAlongBulkheadHasNoFlatFillerAssembly,
                "Add a \"Flat Filler\" components tab of the door frame or change the setting (Filler Along Bulkheads) to (No Filler)."
            },
            {
                FillerPocketDepthNotMatched,
                "Add a door jamb filler of the required depth on the framing system, or add the filler on the door frame."
            },
            {
                FramingSystemDescriptionsNotUnique,
                ""
            },
            {
                ComponentPartIsWrongHandlingType,
                "Edit the part definition and change the handling or remove the part from the component of the framing system."
            },
            {
                AssemblyContainsInvalidMemberFaceCover,
                "Check the \"Has Face Covers\" checkbox setting in the framing system view or modify the invalid assembly member."
            },
            {
                AssemblyContainsInvalidMemberPressurePlate,
                "Check the \"Has Pressure Plates\" checkbox setting in the framing system view or modify the invalid assembly member."
            }
        };
    }

    /// <summary>
    /// Glass codes mix the named GLASS-CUTS with GLASS-01 to GLASS-04.
    /// </summary>
    public static class GlassAlerts
    {
        /// <summary>
        /// Its message and resolution have no slots.
        /// </summary>
        public const string GlassCutsGenerationFailed = "GLASS-CUTS";
        /// <summary>
        /// {0} names the door frame.
        /// </summary>
        public const string GlassBiteIsZero = "GLASS-01";
        /// <summary>
        /// {0} is the start panel and {1} the framing system default glass bite that was used.
        /// </summary>
        public const string UsingGlassBiteFallback = "GLASS-02";
        /// <summary>
        /// The whole message is the single {0} slot, so whatever fills it is the entire text; the
        /// resolution is an empty string.
        /// </summary>
        public const string ArchRadiusForcedUniformGlassBiteValues = "GLASS-03";
        /// <summary>
        /// {0} is the product ID and {1} the elevation or elevations that reference it.
        /// </summary>
        public const string GlassProductNotFound = "GLASS-04";

        public static Dictionary<string, string> ErrorMessages = new Dictionary<string, string>()
        {
            {
                GlassBiteIsZero,
                "The ({0}) door frame glass bite is 0."
            },

            {
                UsingGlassBiteFallback,
                "The door frame starting in panel ({0}) has a transom glass bite value of 0. The framing system default glass bite ({1}) was used instead"
            },

            {
                ArchRadiusForcedUniformGlassBiteValues,
                "{0}"
            },
            {
                GlassCutsGenerationFailed,
                "An unexpected error occurred while figuring the cuts of glass for the elevation."
            },
            {
                GlassProductNotFound,
                "A glass product (ID '{0}') referenced in elevation(s) {1} was not found in the job."
            }
        };

        /// <summary>
        /// Only GLASS-03 maps to an empty string, and no resolution here has slots.
        /// </summary>
        public static Dictionary<string, string> ResolutionMessages = new Dictionary<string, string>()
        {
            {
                GlassBiteIsZero,
                "You can change the Transom Glass Bite by editing the Door Frame in the entrances tooltab."
            },

            {
                UsingGlassBiteFallback,
                "You can change the Transom Glass Bite by editing the Door Frame in the entrances tooltab."
            },

            {
                ArchRadiusForcedUniformGlassBiteValues,
                ""
            },
            {
                GlassCutsGenerationFailed,
                "If you just started getting this after modifying an elevation, try undoing the modification to get back to a good state. If the error persists and/or the modification causing this should be valid, it is likely a bug and you should contact tech support."
            },
            {
                GlassProductNotFound,
                "Open the elevation listed in the error and reassign the glass product for the affected lite(s)."
            }
        };
    }
}
