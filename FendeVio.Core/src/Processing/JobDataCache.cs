/*
 * Keeps a job model and a per-elevation cache dictionary, keyed by elevation id, in step with each
 * other. The public edit methods change both sides together. When an elevation is replaced or
 * removed, they also purge the derived data tied to it: expanded and plain misc part lists, cut
 * and glass list modifications, and the stock list. SyncElevationsFromModel rebuilds the
 * dictionary after the job's elevation list was changed directly. ApplyProcessedOverlay swaps in a
 * processed result: first the job lists, then the elevations, then their artifacts and the stock
 * list.
 */
using MongoDB.Bson;
using FendeVio.Core.Processing.Cache;
using FendeVio.Models;
using FendeVio.Models.Commands;

namespace FendeVio.Core.Processing
{
    public class JobDataCache
    {
        /// <summary>
        /// Must mirror Model.Elevations one-to-one by id, so every method that adds, replaces or
        /// removes an elevation touches both this dictionary and the model list.
        /// </summary>
        private Dictionary<string, ElevationDataCache> _elevations;

        /// <summary>
        /// Entries carry an ElevationId and are purged by it whenever an elevation is replaced,
        /// removed or dropped during a sync.
        /// </summary>
        public List<ExpandedMiscPartListItem> ExpandedMiscPartList { get; set; } = new List<ExpandedMiscPartListItem>();

        public JobDataCache(Job job)
        {
            Model = job;
            // ToDictionary throws ArgumentException if two elevations in the job share an id, so
            // such a job cannot be cached.
            _elevations = job.Elevations
                .Select(e => new ElevationDataCache(e))
                .ToDictionary(e => e.ElevationId);
        }

        public Job Model { get; }

        public string JobId => Model.Id;

        public IReadOnlyDictionary<string, ElevationDataCache> Elevations => _elevations;

        /// <summary>
        /// May be null. Callers that purge an elevation check for null and, when any piece refers
        /// to that elevation, clear the whole list rather than filtering it.
        /// </summary>
        public List<StockListItem> StockList { get; set; }
        public List<MiscPartListItem> MiscPartList { get; set; }

        /// <summary>
        /// Report retained on this cache. Cleared when <see cref="ApplyProcessedOverlay"/> replaces elevation artifacts.
        /// </summary>
        public JobReport CompletedJobReport { get; set; }

        /// <summary>
        /// Returns the retained report when it matches <paramref name="jobId"/>; otherwise <see langword="null"/>.
        /// </summary>
        public JobReport CompletedJobReportFor(string jobId) =>
            !string.Equals(JobId, jobId, StringComparison.Ordinal) ? null : CompletedJobReport;

        /// <summary>
        /// Returns the model's own list, so the Update methods below change the same Entrance
        /// objects that callers read here.
        /// </summary>
        public IReadOnlyList<Entrance> Entrances => Model.Entrances;

        public void AddElevation(Elevation elevation)
        {
            if (elevation == null) throw new ArgumentNullException(nameof(elevation));
            // Only the exact empty string is rejected here. A null Id reaches Dictionary.Add,
            // which throws ArgumentNullException.
            if (elevation.Id == string.Empty) throw new ArgumentException("Cannot add an Elevation to a JobDataCache with an Empty Id");
            // Punch openings skip the frame check; any other elevation needs a framing system
            // whose Id equals its FrameId.
            if (!Model.FramingSystems.Any(fs => fs.Id == elevation.FrameId) && !elevation.IsPunchOpening) throw new InvalidOperationException("The frame referenced by the elevation does not appear to exist in the job. If you meant to add the frame as well, use the overload  JobDataCache#AddElevation(Elevation, FramingSystem, IEnumerable<Part>).");

            // The cache is added first. Dictionary.Add throws on a duplicate id before the model
            // list is touched, so a duplicate leaves both sides unchanged.
            _elevations.Add(elevation.Id, new ElevationDataCache(elevation));
            Model.Elevations.Add(elevation);
        }

        /// <summary>
        /// Replaces an existing elevation with updated settings. Removes artifacts tied to the old id.
        /// </summary>
        public void ReplaceElevation(Elevation newElevation)
        {
            if (newElevation == null)
                throw new ArgumentNullException(nameof(newElevation));
            if (string.IsNullOrEmpty(newElevation.Id))
                throw new ArgumentException("Cannot replace an Elevation with an empty Id.");
            if (!Model.FramingSystems.Any(fs => fs.Id == newElevation.FrameId) && !newElevation.IsPunchOpening)
                throw new InvalidOperationException("The frame referenced by the elevation does not appear to exist in the job.");

            // The elevation is replaced at its existing index so its order in the job is kept.
            int idx = Model.Elevations.FindIndex(e => e.Id == newElevation.Id);
            if (idx == -1)
                throw new InvalidOperationException($"No elevation with id '{newElevation.Id}' was found on the job.");

            Model.Elevations[idx] = newElevation;
            // The old cache entry is discarded rather than rebound, so anything it had built for
            // the old elevation is dropped.
            _elevations.Remove(newElevation.Id);
            _elevations.Add(newElevation.Id, new ElevationDataCache(newElevation));

            ExpandedMiscPartList.RemoveAll(x => x.ElevationId == newElevation.Id);
            MiscPartList?.RemoveAll(x => x.ElevationId == newElevation.Id);
            Model.CutListModifications.RemoveAll(x => x.ElevationId == newElevation.Id);
            Model.GlassListModifications.RemoveAll(x => x.ElevationId == newElevation.Id);
            // Clearing is all-or-nothing: if one stock item has a single piece from this
            // elevation, every item is dropped, even items holding only other elevations' pieces.
            if (StockList != null && StockList.Any(x => x.Pieces.Any(c => c.ElevationId == newElevation.Id)))
                StockList.Clear();
        }

        public void AddEntrance(Entrance entrance)
        {
            if (entrance.Id == string.Empty) throw new ArgumentException("Cannot add a Entrance to a JobDataCache with an empty Id");
            // Entrances are unique by Id within the job.
            if (Model.Entrances.Any(e => e.Id == entrance.Id)) throw new InvalidOperationException("Entrance cannot be added to the job because it already exists in the job.");
            // Parts referenced by the frame, and by the optional first leaf, must already be in
            // the job; otherwise an exception is thrown before the entrance is added.
            VerifyAllPartsExistInJob(entrance.DoorFrame);
            if (entrance.DoorLeaf1 != null)
            {
                VerifyAllPartsExistInJob(entrance.DoorLeaf1);
            }
            Model.Entrances.Add(entrance);
        }

        private void VerifyAllPartsExistInJob(ISystemOfParts system)
        {
            // The snapshot is taken once per call and checked against every referenced part
            // number. The first missing one throws.
            var existingParts = Model.GetPartsByPartNumberSnapshot();
            foreach (string referencedPartNumber in system.GetReferencedPartNumbers())
            {
                if (!existingParts.ContainsKey(referencedPartNumber)) throw new InvalidOperationException("All referenced parts must be added before adding the " + system.GetType().Name + " to the job.");
            }

        }

        public void RemoveElevation(string elevationId)
        {
            if (elevationId == null) throw new ArgumentNullException(nameof(elevationId));

            _elevations.Remove(elevationId);
            // we need to remove it from the job by searching
            var index = Model.Elevations.FindIndex(e => e.Id == elevationId);
            if (index == -1) throw new Exception($"Attempted to delete elevation with Id '{elevationId}' but it was not found in the job");
            Model.Elevations.RemoveAt(index);
            ExpandedMiscPartList.RemoveAll(x => x.ElevationId == elevationId);
            MiscPartList?.RemoveAll(x => x.ElevationId == elevationId);
            Model.CutListModifications.RemoveAll(x => x.ElevationId == elevationId);
            Model.GlassListModifications.RemoveAll(x => x.ElevationId == elevationId);
            if (StockList != null && StockList.Any(x => x.Pieces.Any(c => c.ElevationId == elevationId)))
            {
                StockList.Clear();
            }
        }

        public void AddOrUpdateCutListItemChanges(CutListModification item)
        {
            // Matching is by Key. The old entry is removed and the copy is appended, so an updated
            // modification moves to the end of the list.
            var found = Model.CutListModifications.FirstOrDefault(cli => cli.Key == item.Key);
            if (found != null) Model.CutListModifications.Remove(found);
            // We deep copy it so that any changes in the cut list don't get collected by mongo and overwrite this data 
            // because Dto's are dynamically serialized, so anything within polymorphic object will automatically be serialized recursively, even
            // if the property holds base interface like IWindrowType within an object
            Model.CutListModifications.Add(item.DeepCopy());
        }

        /// <summary>
        /// When a MiscPartListItem has no ID this indicates it is new and needs to be added to the job.
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public void AddOrUpdateFinalPartAdjustment(MiscPartListItem mp, Part part)
        {
            if (mp.PartId == null) throw new InvalidOperationException("Cannot add a MiscPartListItem without a PartId");
            if (mp.Quantity == 0) throw new InvalidOperationException("Cannot add a MiscPartListItem with a Quantity of 0");
            // A null Id marks a new item; it gets a fresh ObjectId string before being stored.
            if (mp.Id == null)
            {
                mp.Id = ObjectId.GenerateNewId().ToString();
                // The part is ensured in the job before the adjustment is added, so the
                // adjustment's PartId has a matching part.
                EnsurePartIsInJob(part);
                mp.Id = ObjectId.GenerateNewId().ToString();
                Model.FinalPartAdjustments.Add(mp); // mp has no ID so add it to job
                return;
            }
            // If the item has an Id that is not in the job, it is added with that Id. If it
            // matches, only Quantity is copied onto the stored item and the rest of mp is ignored.
            var found = Model.FinalPartAdjustments.FirstOrDefault(fpa => fpa.Id == mp.Id);
            if (found == null)
            {
                EnsurePartIsInJob(part);
                Model.FinalPartAdjustments.Add(mp);
            }
            else found.Quantity = mp.Quantity;
        }

        /// <summary>
        /// Returns true when the part was added to the job.
        /// </summary>
        public bool EnsurePartIsInJob(Part part)
        {
            // Presence is judged by PartNumber only, so a different Part object with a number
            // already in the job is not added and false is returned.
            if (!Model.Parts.Any(x => x.PartNumber == part.PartNumber))
            {
                Model.Parts.Add(part);
                return true;
            }
            return false;
        }

        public bool RemoveFinalPartAdjustment(string id)
        {
            // True when at least one adjustment had this id.
            return Model.FinalPartAdjustments.RemoveAll(a => a.Id == id) > 0;
        }

        public void UpdateEntranceDoorFrame(string entranceId, DoorFrame editedDoorFrame)
        {
            var entrance = this.Entrances.FirstOrDefault(e => e.Id == entranceId) ?? throw new InvalidOperationException("The entrance id did not match any entrance definition in the job.");
            entrance.DoorFrame = editedDoorFrame;
            // The leaf's opening follows the edited frame's Width and Height, so the two stay
            // sized alike.
            if (entrance.DoorLeaf1 != null)
            {
                entrance.DoorLeaf1.OpeningWidth = editedDoorFrame.Width;
                entrance.DoorLeaf1.OpeningHeight = editedDoorFrame.Height;
            }
            // Every elevation with an EntranceCommand for this entrance is flagged dirty; the
            // caches themselves are not rebuilt here.
            foreach(var elevation in Model.Elevations)
            {
                if (elevation.Commands.Any(c => c is EntranceCommand s && s.EntranceId == entranceId))
                {
                    elevation.IsDirty = true; // mark it as dirty
                }
            }
        }

        public void UpdateEntranceDoorLeaf(string entranceId, DoorLeaf editedDoorLeaf)
        {
            var entrance = this.Entrances.FirstOrDefault(e => e.Id == entranceId) ?? throw new InvalidOperationException("The entrance id did not match any entrance definition in the job.");
            entrance.DoorLeaf1 = editedDoorLeaf;
            foreach (var elevation in Model.Elevations)
            {
                if (elevation.Commands.Any(c => c is EntranceCommand s && s.EntranceId == entranceId))
                {
                    elevation.IsDirty = true; // mark it as dirty
                }
            }
        }

        public ElevationSyncResult SyncElevationsFromModel()
        {
            // If the model holds duplicate ids, the later elevation wins in this lookup.
            var modelById = new Dictionary<string, Elevation>(StringComparer.Ordinal);
            foreach (var e in Model.Elevations)
                modelById[e.Id] = e;

            var removedElevationIds = new List<string>();
            // ToList takes a copy of the keys to remove, because removing from the dictionary
            // while enumerating its Keys would throw.
            foreach (var existingId in _elevations.Keys.Where(id => !modelById.ContainsKey(id)).ToList())
            {
                _elevations.Remove(existingId);
                ExpandedMiscPartList.RemoveAll(x => x.ElevationId == existingId);
                MiscPartList?.RemoveAll(x => x.ElevationId == existingId);
                Model.CutListModifications.RemoveAll(x => x.ElevationId == existingId);
                Model.GlassListModifications.RemoveAll(x => x.ElevationId == existingId);
                // Same purge rules as RemoveElevation, including clearing the whole stock list.
                if (StockList != null && StockList.Any(x => x.Pieces.Any(c => c.ElevationId == existingId)))
                    StockList.Clear();
                removedElevationIds.Add(existingId);
            }

            var addedElevationIds = new List<string>();
            foreach (var elevation in Model.Elevations)
            {
                // An existing cache is rebound only when the model holds a different instance.
                // Such an elevation is counted neither as added nor as removed.
                if (_elevations.TryGetValue(elevation.Id, out var cache))
                {
                    if (!ReferenceEquals(cache.Model, elevation))
                        cache.ReplaceModel(elevation);
                    continue;
                }

                _elevations.Add(elevation.Id, new ElevationDataCache(elevation));
                addedElevationIds.Add(elevation.Id);
            }

            // Example: cache holds A and B and the model holds B and C; the result has Added = [C]
            // and Removed = [A].
            return new ElevationSyncResult(addedElevationIds, removedElevationIds);
        }

        public sealed class ElevationSyncResult
        {
            public ElevationSyncResult(
                IReadOnlyList<string> addedElevationIds,
                IReadOnlyList<string> removedElevationIds)
            {
                AddedElevationIds = addedElevationIds;
                RemovedElevationIds = removedElevationIds;
            }

            public IReadOnlyList<string> AddedElevationIds { get; }

            public IReadOnlyList<string> RemovedElevationIds { get; }
        }

        public void ApplyProcessedOverlay(ProcessedJobApplyDto overlay)
        {
            if (overlay == null)
                throw new ArgumentNullException(nameof(overlay));

            // The retained report is cleared before anything else is replaced.
            CompletedJobReport = null;

            // ReplaceList skips a null source, so any list missing from the overlay keeps its
            // current contents.
            ReplaceList(Model.Entrances, overlay.Entrances);
            // Framing systems are replaced before the elevations are processed, so AddElevation's
            // frame check below sees the overlay's frames.
            ReplaceList(Model.FramingSystems, overlay.FramingSystems);
            ReplaceList(Model.Parts, overlay.Parts);
            ReplaceList(Model.Finishes, overlay.Finishes);
            ReplaceList(Model.CutListModifications, overlay.CutListModifications);
            ReplaceList(Model.GlassListModifications, overlay.GlassListModifications);
            ReplaceList(Model.GlassProducts, overlay.GlassProducts);
            ReplaceList(Model.Inventory, overlay.Inventory);

            // Example: cache holds A, B and C, and the overlay carries A and B. With no affected
            // ids (full), C is removed; with affected ids given, C is kept.
            bool full = overlay.AffectedElevationIds == null || overlay.AffectedElevationIds.Count == 0;
            // ToDictionary throws if the overlay carries two elevations with the same Id.
            var overlayById = overlay.Elevations.ToDictionary(e => e.Id, StringComparer.Ordinal);

            if (full)
            {
                foreach (var id in _elevations.Keys.Except(overlayById.Keys, StringComparer.Ordinal).ToList())
                    RemoveElevation(id);
            }

            foreach (var elevation in overlay.Elevations)
            {
                if (_elevations.TryGetValue(elevation.Id, out var cache))
                {
                    // A known elevation is swapped into the model at its index and its cache is
                    // rebound to the new instance.
                    int idx = Model.Elevations.FindIndex(e => e.Id == elevation.Id);
                    if (idx >= 0)
                        Model.Elevations[idx] = elevation;
                    cache.ReplaceModel(elevation);
                }
                else
                {
                    // Unknown elevations go through AddElevation, so its Id and frame checks apply
                    // and it joins both the model and the cache.
                    AddElevation(elevation);
                }
            }

            // Artifacts whose ElevationId has no cache entry are ignored.
            foreach (var art in overlay.ElevationArtifacts)
            {
                if (_elevations.TryGetValue(art.ElevationId, out var cache))
                    cache.HydrateFrom(art);
            }

            // A null stock list in the overlay keeps the current one.
            if (overlay.StockList != null)
                StockList = overlay.StockList;
        }

        /// <summary>
        /// Clears and refills the target in place, so code holding a reference to the same list
        /// sees the new contents.
        /// </summary>
        private static void ReplaceList<T>(List<T> target, List<T> source)
        {
            if (source == null)
                return;
            target.Clear();
            target.AddRange(source);
        }
    }
}
