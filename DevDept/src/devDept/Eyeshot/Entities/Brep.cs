/*
 * Computes the curves where this Brep meets a probing surface or plane, along with paired trim
 * curves, and holds helpers that chain, orient, refine and match the intersection data. Intersect
 * turns a plane into a trimmed surface, then reparametrizes and clones the probing surface. It
 * shifts the clone by minus the brep's lower bound corner so it shares the frame of the patch
 * surfaces from WatertightInnerBoundarySurfacesIdxs. Untrimmed patches may be intersected
 * directly, and seed points from EdgeSurfaceIntersectionMap are refined through
 * RefineIntersectionPoints and regenerated into curves in a parallel loop while RegenMode is
 * switched. Each collected curve and its owner surface is then shifted back by the same vector.
 */
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace devDept.Eyeshot.Entities
{
    /// <summary>
    /// Represents a general Boundary Representation object.
    /// </summary>
    public partial class Brep : Entity, IFace, ICloneable, ISelectableSubItems, IFaceSelectable
    {
        /// <summary>
        /// Returns the 3D intersection curves and, through the out arrays, two trim lists that stay
        /// index-aligned with each other: innerJoins1 starts with trims owned by the brep patch
        /// surfaces and innerJoins2 with the matching trims owned by the probing surface.
        /// probingSurf is used when it is not null; otherwise probingPlane is. Each path that finds
        /// nothing returns an empty array.
        /// </summary>
        private ICurve[] Intersect(Surface probingSurf, Plane probingPlane, bool isCuttingPlane, out ICurve[] innerJoins1, out ICurve[] innerJoins2)
        {
            // Both outputs start empty, so early returns and the final length-mismatch case leave
            // callers with empty arrays rather than null.
            innerJoins1 = innerJoins2 = new TrimCurve[] { };
            Rebuild(0, true);
            Point3D boxMin, boxMax;
            // Cached local bounds take precedence, and GetBounds is called only when localMin is
            // null. The resulting corners feed the plane trimming, the overlap test and the
            // translation vector.
            if (localMin != null)
            {
                boxMin = localMin;
                boxMax = localMax;
            }
            else
            {
                GetBounds(out boxMin, out boxMax, true);
            }

            Surface probingSurfCopy;

            if (probingSurf != null)
            {
                probingSurfCopy = probingSurf;
            }
            else // plane
            {
                // A plane alone is unbounded, so it becomes a surface trimmed to the brep's box;
                // the per-patch loop below trims the plane again for each patch.
                probingSurfCopy = Surface.CreateAndTrim(probingPlane, boxMin, boxMax);
            }

            // Its diagonal is the tolerance of the box overlap test below.
            Size3D boxSize = new Size3D(boxMin, boxMax);

            // The plane may be replaced here through ref, and the adjusted plane is what the hull
            // cache and the clone further down receive, so these steps must keep this order.
            AdjustProbingPlane(probingSurfCopy, ref probingPlane);
            CacheHullInfoForIntersect(probingSurfCopy, probingPlane);

            // Work continues on a clone: the reparametrized surface replaces it, while the
            // original domains are kept in probingLocation.UDomain and VDomain.
            Surface probingSurfCopy2 = (Surface) probingSurfCopy.Clone();
            Surface.BoundarySurfaceLocation probingLocation = default(Surface.BoundarySurfaceLocation);
            Surface.Reparametrize(probingSurfCopy2, out probingLocation.UDomain, out probingLocation.VDomain, out probingLocation.ReparametrizedSurface);
            probingSurfCopy2 = probingLocation.ReparametrizedSurface;
            // These corners are still in world coordinates, matching boxMin and boxMax in the
            // overlap test; they are recomputed after the translation.
            probingSurfCopy2.ControlBoundingBox(out Point3D p1, out Point3D p2);
            Plane probingPlaneCopy = probingPlane == null ? null : (Plane) probingPlane.Clone();

            // The analytic form and an untranslated clone are stored alongside, and
            // EdgeSurfaceIntersectionMap receives both.
            probingLocation.AnalyticSurface = probingSurfCopy.GetAnalyticSurface();
            probingLocation.OriginalSurface = (Surface) probingSurfCopy.Clone();

            // Working geometry is moved by minus this vector so the brep's lower corner sits at
            // the origin; for boxMin (10, 5, 0) the probing surface moves by (-10, -5, 0). Block6
            // applies the opposite translation to the results.
            Vector3D translation = new Vector3D(boxMin.X, boxMin.Y, boxMin.Z);
            if (probingPlaneCopy != null)
            {
                // The plane copy is shifted too, because per-patch probing surfaces are trimmed
                // from it in the translated frame.
                probingPlaneCopy.TransformBy(new Translation(-1 * translation));
            }
            Surface.Translate(probingSurfCopy2, -1 * translation);
            // From here on probingSurfCopy is the reparametrized, translated clone.
            probingSurfCopy = probingSurfCopy2;

            // The jagged result is indexed [azimuthIdx][parentIdx][innerIdx]; azimuthIdx 0 pairs
            // with faces in wpx and each higher index k with wpy[k - 1]. It receives the
            // translation so its surfaces share the probing surface's frame.
            Surface.BoundarySurfaceLocation[][][] cboundrysrfslctnIdcs = WatertightInnerBoundarySurfacesIdxs(translation, true, true);
            
            // Both sides are prepared before their ConvexHull values are compared below.
            PrepareForIntersection();
            
            probingSurfCopy.PrepareForIntersection();
            
            // The method leaves early only when the boxes and the convex hulls both fail to
            // overlap; either test passing keeps going.
            if (!Utility.DoOverlapOrTouch(boxMin, boxMax, p1, p2, boxSize.Diagonal) && !Utility.DoOverlapOrTouch(ConvexHull, probingSurfCopy.ConvexHull))
                return new ICurve[] { };

            // Refreshed in the translated frame; later these corners are intersected with each
            // patch's box to size tolerances.
            probingSurfCopy.ControlBoundingBox(out p1, out p2);

            // Collects (parentIdx, -1) pairs for patches that carry an outer trim or were handled
            // by the direct intersection branch; the set is then passed to
            // EdgeSurfaceIntersectionMap.
            HashSet<(int, int)> debugInfo = new HashSet<(int, int)>();

            // These three lists grow together, one entry each per accepted curve: the 3D edge, its
            // trim on the brep patch and its trim on the probing surface.
            List<ICurve> innerJoins1List = new List<ICurve>();            
            List<ICurve> innerJoins2List = new List<ICurve>();
            List<ICurve> probingInnerJoinsList = new List<ICurve>();

            #region block1

            for (int azimuthIdx = 0; azimuthIdx < cboundrysrfslctnIdcs.GetLength(0); azimuthIdx++)
            {
                for (int parentIdx = 0; parentIdx < cboundrysrfslctnIdcs[azimuthIdx].GetLength(0); parentIdx++)
                {
                    for (int innerIdx = 0; innerIdx < cboundrysrfslctnIdcs[azimuthIdx][parentIdx].Length; innerIdx++)
                    {
                        Surface oySurf = cboundrysrfslctnIdcs[azimuthIdx][parentIdx][innerIdx].ReparametrizedSurface;

                        // The owning face follows the same azimuthIdx split as the jagged array.
                        Face f = azimuthIdx == 0 ? wpx[parentIdx] : wpy[azimuthIdx - 1][parentIdx];

                        #region block2

                        // The bounding surface is computed at most once per surface and reused
                        // afterwards.
                        if (oySurf.BoundingSurface == null)
                        {
                            oySurf.ComputeBoundingSurface();
                        }

                        oySurf.BoundingSurface.ControlBoundingBox(out Point3D p3, out Point3D p4);
                        Surface probingSurf2;
                        // With a plane, each patch gets its own probing surface trimmed to that
                        // patch's bounding box; with a given surface the shared translated copy is
                        // used.
                        if (probingSurf == null && probingPlaneCopy != null)
                        {
                            probingSurf2 = Surface.CreateAndTrim(probingPlaneCopy, p3, p4);
                        }
                        else
                        {
                            probingSurf2 = probingSurfCopy;
                        }

                        bool status = true;

                        #region block3
                        // Patches with an outer trim are only recorded here; this loop gives them
                        // no direct intersection.
                        if (f.OuterTrim != null)
                        {
                            debugInfo.Add((parentIdx, -1));
                        }
                        else
                        {
                            // With isCuttingPlane set, untrimmed patches skip direct intersection
                            // and are not recorded in debugInfo.
                            if (!isCuttingPlane)
                            {
                                #region block3.1
                                ICurve[] psTrims = new ICurve[] { };
                                ICurve[] ip1s = new ICurve[] { };
                                probingSurf2.ControlBoundingBox(out Point3D p5, out Point3D p6);
                                // The tolerance scales with the overlap of the two boxes: an
                                // overlap box of diagonal 40 gives 40 × Utility.RelativeTolerance.
                                double delta = Utility.IntersectionBox(p3, p4, p5, p6, out Point3D intInt1, out Point3D intInt2).Diagonal * Utility.RelativeTolerance;
                                // The planar operand goes second with its plane; when the patch is
                                // the planar one the operands swap, and the out order swaps with
                                // them, so ip1s holds patch trims and psTrims probing trims. If
                                // neither is planar, both arrays stay empty and status stays true.
                                if (probingSurf2 is PlanarSurface)
                                {
                                    status = Surface.Intersect(oySurf, probingSurf2, probingPlaneCopy, false, delta, out ip1s, out psTrims);
                                }
                                else if (oySurf is PlanarSurface)
                                {
                                    status = Surface.Intersect(probingSurf2, oySurf, ((PlanarSurface) oySurf).Plane, true, delta, out psTrims, out ip1s);
                                }

                                PlanarSurface planeSrf1 = null;
                                PlanarSurface planeSrf2 = null;
                                bool outcome = false, outcome2 = false;
                                Transformation tr1 = null, tr2 = null;
                                // Tabulated surfaces that convert to planar form are intersected
                                // in that form, with tr1 or tr2 keeping the mapping back; each
                                // call keeps the same out order as above.
                                if (status)
                                {
                                    outcome = (oySurf is TabulatedSurface) && oySurf.ToPlanarSurface(out planeSrf1, out tr1);
                                    outcome2 = (probingSurfCopy is TabulatedSurface) && probingSurfCopy.ToPlanarSurface(out planeSrf2, out tr2);
                                    if (outcome && outcome2)
                                    {
                                        status = Surface.Intersect(planeSrf2, planeSrf1, planeSrf1.Plane,
                                            true, delta, out psTrims, out ip1s);
                                    }
                                    else if (outcome)
                                    {
                                        status = Surface.Intersect(probingSurfCopy, planeSrf1, planeSrf1.Plane,
                                            true, delta, out psTrims, out ip1s);
                                    }
                                    else if (outcome2)
                                    {
                                        status = Surface.Intersect(oySurf, planeSrf2, planeSrf2.Plane,
                                            false, delta, out ip1s, out psTrims);
                                    }
                                }

                                // Trims are taken only on this status branch, and the patch is
                                // then recorded in debugInfo like a trimmed one.
                                if (!status)
                                {
                                    debugInfo.Add((parentIdx, -1));
                                    // ip1s and psTrims are read with the same index, so they must
                                    // have equal lengths.
                                    if (ip1s.Length > 0)
                                    {
                                        // The planar-form transformations are inverted once, so that
                                        // each trim goes back to the parameter space of the original
                                        // tabulated surface.
                                        if (tr1 != null) tr1.Invert();
                                        if (tr2 != null) tr2.Invert();
                                        for (int sncCrvsIdx = 0; sncCrvsIdx < ip1s.Length; sncCrvsIdx++)
                                        {
                                            TrimCurve trim1 = (TrimCurve) ip1s[sncCrvsIdx];
                                            TrimCurve trim2 = (TrimCurve) psTrims[sncCrvsIdx];

                                            #region block3.2
                                            // The 3D curve is the patch trim's edge; a null trim
                                            // on either side skips the whole entry.
                                            ICurve iCrv1 = (ICurve) trim1?.Edge;
                                            if (trim1 != null && trim2 != null)
                                            {
                                                if (tr1 != null)
                                                {
                                                    trim1.TransformBy(tr1);
                                                }

                                                // Ownership is set after the transform so both trims
                                                // point at the surfaces their parameters now refer
                                                // to.
                                                trim1.SurfaceOwner = oySurf;

                                                if (tr2 != null)
                                                {
                                                    trim2.TransformBy(tr2);
                                                }

                                                trim2.SurfaceOwner = probingSurfCopy;

                                                // The azimuthIdx field here holds sncCrvsIdx, the
                                                // curve's position in this patch's result, while
                                                // parentIdx and innerIdx locate the patch.
                                                trim1.LocationOwner = new SurfacePatchKey()
                                                {
                                                    parentIdx = parentIdx,
                                                    innerIdx = innerIdx,
                                                    azimuthIdx = sncCrvsIdx,
                                                };

                                                // Both trims receive the same initial points: the 3D
                                                // position from the edge, then (u, v) on the patch
                                                // trim and (u, v) on the probing trim, once for the
                                                // start and once for the end.
                                                trim1.StartInitialPoint = new InitialPoint(
                                                    iCrv1.StartPoint.X, iCrv1.StartPoint.Y, iCrv1.StartPoint.Z,
                                                    trim1.StartPoint.X, trim1.StartPoint.Y, trim2.StartPoint.X, trim2.StartPoint.Y);

                                                trim1.EndInitialPoint = new InitialPoint(
                                                    iCrv1.EndPoint.X, iCrv1.EndPoint.Y, iCrv1.EndPoint.Z,
                                                    trim1.EndPoint.X, trim1.EndPoint.Y, trim2.EndPoint.X, trim2.EndPoint.Y);

                                                trim2.StartInitialPoint = new InitialPoint(
                                                    iCrv1.StartPoint.X, iCrv1.StartPoint.Y, iCrv1.StartPoint.Z,
                                                    trim1.StartPoint.X, trim1.StartPoint.Y, trim2.StartPoint.X, trim2.StartPoint.Y);

                                                trim2.EndInitialPoint = new InitialPoint(
                                                    iCrv1.EndPoint.X, iCrv1.EndPoint.Y, iCrv1.EndPoint.Z,
                                                    trim1.EndPoint.X, trim1.EndPoint.Y, trim2.EndPoint.X, trim2.EndPoint.Y);

                                                // The -1 matches the marker stored in debugInfo for
                                                // this patch.
                                                RegisterInnerJoin(oySurf, parentIdx, -1, trim1, trim2, probingSurfCopy, false, true);

                                                // Added together so that index i names one curve in
                                                // all three lists.
                                                innerJoins1List.Add(iCrv1);
                                                innerJoins2List.Add(trim1);
                                                probingInnerJoinsList.Add(trim2);
                                            }
                                            #endregion
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                        #endregion

                        #endregion
                    }
                }
            }

            #endregion

            #region block4 

            List<ICurve> probingFacets = new List<ICurve>();
            List<ICurve> brepProbingFacets = new List<ICurve>();
            List<ICurve> brepFacets = new List<ICurve>();
            List<(SurfacePatchKey, SurfacePatchKey)> flagsAtJoins = new List<(SurfacePatchKey, SurfacePatchKey)>();
            // Fills a map from patch key to seed points and three facet lists; block6 indexes
            // brepProbingFacets and brepFacets by position in probingFacets, so those lists are
            // expected to be aligned.
            EdgeSurfaceIntersectionMap(probingSurfCopy, null, -1, cboundrysrfslctnIdcs, translation, out Dictionary<SurfacePatchKey, List<Point3D>> brepIntersectionPoints, true, false, debugInfo, -1, -1, probingLocation.AnalyticSurface, probingLocation.OriginalSurface, probingFacets, brepProbingFacets, brepFacets, flagsAtJoins, null);

            KeyValuePair<SurfacePatchKey, List<Point3D>>[] brepIntPointsArr = brepIntersectionPoints.ToArray();
            int outerCrvsCount = brepIntPointsArr.Length;

            // Neither the edge map nor the direct branch found anything.
            if (outerCrvsCount == 0 && innerJoins1List.Count == 0)
            {
                return new ICurve[] { };
            }

            // Slot i of each array belongs to brepIntPointsArr[i].
            List<ICurve>[] outerJoins1Lists = new List<ICurve>[outerCrvsCount];
            List<ICurve>[] outerJoins2Lists = new List<ICurve>[outerCrvsCount];
            List<ICurve>[] allProbingCrvLists = new List<ICurve>[outerCrvsCount];

            if (outerCrvsCount != 0)
            {
                #region block5

                for (int i = 0; i < brepIntPointsArr.Length; i++)
                {
                    KeyValuePair<SurfacePatchKey, List<Point3D>> item = brepIntPointsArr[i];

                    List<Point3D> list = item.Value;
                    SurfacePatchKey locIdxObj = item.Key;
                    // ReparametrizedSurface is used for the intersection work, and OriginalSurface
                    // is passed alongside it below.
                    Surface cboundrysrfslctnSrf = cboundrysrfslctnIdcs[locIdxObj.azimuthIdx][locIdxObj.parentIdx][locIdxObj.innerIdx].ReparametrizedSurface;
                    AnalyticSurf faceSurf = Faces[locIdxObj.parentIdx].Surface;
                    Surface cboundrysrfslctnSrfClone = cboundrysrfslctnIdcs[locIdxObj.azimuthIdx][locIdxObj.parentIdx][
                        locIdxObj.innerIdx].OriginalSurface;
                    cboundrysrfslctnSrf.ControlBoundingBox(out Point3D p7, out Point3D p8);                    

                    outerJoins1Lists[i] = new List<ICurve>();
                    outerJoins2Lists[i] = new List<ICurve>();
                    allProbingCrvLists[i] = new List<ICurve>();

                    // Overlap of this patch's box with the translated probing box; a patch box
                    // (0,0,0)–(4,3,0) and probing box (2,0,0)–(6,3,0) overlap in (2,0,0)–(4,3,0),
                    // diagonal √13 ≈ 3.61.
                    double diagonal = Utility.IntersectionBox(p7, p8, p1, p2, out Point3D intInt, out Point3D intInt2).Diagonal;

                    Face ff = locIdxObj.azimuthIdx == 0 ? wpx[locIdxObj.parentIdx] : Inners[locIdxObj.azimuthIdx - 1][locIdxObj.parentIdx];
                    Plane ffp = null;
                    // Planarity is tested once per face: IsPlanarityChecked is set either way and
                    // CachedPlane is stored only when planar, so a non-planar face is not retested
                    // later.
                    if (ff.IsPlanarityChecked)
                    {
                        ffp = ff.CachedPlane;
                    }
                    else
                    {
                        if (cboundrysrfslctnSrf.IsPlanar(diagonal * Utility.Tolerance, out ffp))
                        {
                            ff.CachedPlane = ffp;
                        }
                        ff.IsPlanarityChecked = true;
                    }

                    // list is passed in, and its Count is tested only after this call.
                    Surface.PrepareIntersectionPoints(cboundrysrfslctnSrf, probingSurfCopy, ffp, wpv, list, diagonal,
                                                cboundrysrfslctnSrfClone, faceSurf, translation);
                    
                    // Refined points replace the entry in the array under the same key; the
                    // dictionary is left as it was, and entries whose list is empty keep that
                    // list.
                    if (list.Count > 0)
                    {
                        List<Point3D> tmpGuessGrid = new List<Point3D>();
                        RefineIntersectionPoints(list, cboundrysrfslctnSrf, probingSurfCopy, diagonal, translation, null, tmpGuessGrid);
                        brepIntPointsArr[i] = new KeyValuePair<SurfacePatchKey, List<Point3D>>(item.Key, tmpGuessGrid);
                    }
                }

                // RegenMode is switched for the parallel regeneration and restored right after it.
                regenType rppOriginalValue = RegenMode;
                RegenMode = regenType.RegenAndCompile;

                // Each iteration writes only slot i of the three result arrays and the points of
                // its own list, and it clones each shared facet before reading it.
                Parallel.For(0, outerCrvsCount, (i, loopState) =>
                {
                    KeyValuePair<SurfacePatchKey, List<Point3D>> item = brepIntPointsArr[i];
                    List<Point3D> list = item.Value;
                    SurfacePatchKey locIdxObj = item.Key;
                    Surface cboundrysrfslctnSrf = cboundrysrfslctnIdcs[locIdxObj.azimuthIdx][locIdxObj.parentIdx][locIdxObj.innerIdx].ReparametrizedSurface;

                    // assure that there are at least two points to work with
                    if (list.Count > 1)
                    {
                        // Same overlap-box diagonal as in the sequential pass, recomputed because
                        // that local value is out of scope here.
                        cboundrysrfslctnSrf.ControlBoundingBox(out Point3D p7, out Point3D p8);
                        Utility.IntersectionBox(p7, p8, p1, p2, out Point3D intInt1, out Point3D intInt2);
                        double diagonal = new Size3D(intInt1, intInt2).Diagonal;

                        // Facets owned by the same patch key mark the seed points they pass
                        // through: a point counts as on a facet when it lies within diagonal ×
                        // 1e-7 of the facet edge and its tangent is parallel to the edge within
                        // 0.001. With a diagonal of 50 the distance limit is 5e-6.
                        for (int j = 0; j < brepProbingFacets.Count; j++)
                        {
                            TrimCurve trmCurve1 = (TrimCurve) brepProbingFacets[j].Clone();
                            if (trmCurve1.LocationOwner.azimuthIdx == locIdxObj.azimuthIdx &&
                                trmCurve1.LocationOwner.parentIdx == locIdxObj.parentIdx &&
                                trmCurve1.LocationOwner.innerIdx == locIdxObj.innerIdx)
                            {
                                for (int k = 0; k < list.Count; k++)
                                {
                                    // The cast requires the refined list to hold InitialPoint
                                    // objects.
                                    InitialPoint currListOfCrvs6Pnt = (InitialPoint) list[k];

                                    trmCurve1.Edge.ClosestPointTo(
                                        currListOfCrvs6Pnt, out double closestParameterOnCrvsCurve);

                                    Vector3D trimCurveNormalizedV1 = trmCurve1.Edge.TangentAt(closestParameterOnCrvsCurve);
                                    trimCurveNormalizedV1.Normalize();
                                    Vector3D currListOfCrvsCrv6ptTanNormalizedV2 =
                                        (Vector3D) currListOfCrvs6Pnt.Tangent.Clone();
                                    currListOfCrvsCrv6ptTanNormalizedV2.Normalize();

                                    if (currListOfCrvs6Pnt.DistanceTo(trmCurve1.Edge.PointAt(
                                            closestParameterOnCrvsCurve)) < diagonal * 1e-07 &&
                                        Vector3D.AreParallel(trimCurveNormalizedV1, currListOfCrvsCrv6ptTanNormalizedV2, 0.001))
                                    {
                                        currListOfCrvs6Pnt.isOnFacet = true;
                                    }
                                }
                            }
                        }

                        // Regenerate fills outerJoins2Lists[i] and allProbingCrvLists[i], which
                        // are then read with one shared index; the point tangent arrays and the
                        // extra double are discarded.
                        Surface.Regenerate(list.ToArray(), cboundrysrfslctnSrf, probingSurfCopy, translation, diagonal, wpv,
                                    outerJoins2Lists[i], allProbingCrvLists[i],
                                    false, 0.0,0.0,0.0, null, Surface.RegenerateReturnType.None,
                                    out List<PointTangent[]> _, out double _);


                        // Each regenerated trim's edge is appended to outerJoins1Lists[i], so that
                        // list keeps the same index as outerJoins2Lists[i], and the trim is tagged
                        // with this patch's key.
                        for (int countntrCrvsCrvs1 = 0;
                            countntrCrvsCrvs1 < outerJoins2Lists[i].Count;
                            countntrCrvsCrvs1++)
                        {
                            Curve tmpCrvSpltIdx6CrvSfcs1 = (Curve)
                                (object) ((TrimCurve) outerJoins2Lists[i][countntrCrvsCrvs1]).Edge;
                            ((TrimCurve) outerJoins2Lists[i][countntrCrvsCrvs1]).LocationOwner = locIdxObj;

                            outerJoins1Lists[i].Add((ICurve) tmpCrvSpltIdx6CrvSfcs1);
                            InitialPoint init1 =
                                ((TrimCurve) outerJoins2Lists[i][countntrCrvsCrvs1]).StartInitialPoint;
                            InitialPoint init2 =
                                ((TrimCurve) outerJoins2Lists[i][countntrCrvsCrvs1]).EndInitialPoint;
                            // When both initial points have isIntersectionInternally set, the
                            // probing trim's start state defaults to Crossing and is replaced by
                            // the first TrimStates[0] of Inside or Outside found on a face sharing
                            // an edge of the owner face's loops; the start and end states are then
                            // copied onto the 3D curve just appended.
                            if (init1.isIntersectionInternally && init2.isIntersectionInternally)
                            {
                                Face ownerFace = item.Key.azimuthIdx == 0
                                    ? wpx[item.Key.parentIdx]
                                    : wpy[item.Key.azimuthIdx - 1][item.Key.parentIdx];
                                ((TrimCurve) allProbingCrvLists[i][countntrCrvsCrvs1]).StartPointState = Face.TrimState.Crossing;
                                bool statusa = false;
                                for (int loopIdx = 0; loopIdx < ownerFace.Loops.Length; loopIdx++)
                                {
                                    for (int ia = 0; ia < ownerFace.Loops[loopIdx].Segments.Length; ia++)
                                    {
                                        OrientedEdge oE = ownerFace.Loops[loopIdx].Segments[ia];
                                        // Edges come from wpw by the segment's CurveIndex, and
                                        // each parent other than the owner face is a neighbour.
                                        Edge oEt = wpw[oE.CurveIndex];
                                        for (int ib = 0; ib < oEt.Parents.Length; ib++)
                                        {
                                            if (oEt.Parents[ib] != item.Key.parentIdx)
                                            {
                                                Face neighbourFace = item.Key.azimuthIdx == 0
                                                    ? wpx[oEt.Parents[ib]]
                                                    : wpy[item.Key.azimuthIdx - 1][oEt.Parents[ib]];
                                                if (neighbourFace.TrimStates != null)
                                                {
                                                    if (neighbourFace.TrimStates[0] == Face.TrimState.Inside ||
                                                        neighbourFace.TrimStates[0] == Face.TrimState.Outside)
                                                    {
                                                        statusa = true;
                                                        ((TrimCurve) allProbingCrvLists[i][countntrCrvsCrvs1])
                                                            .StartPointState = neighbourFace.TrimStates[0];
                                                        // This break and the two statusa checks below leave
                                                        // all three loops at the first neighbour that
                                                        // decides the state.
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        if (statusa)
                                        {
                                            break;
                                        }
                                    }

                                    if (statusa)
                                    {
                                        break;
                                    }
                                }

                                ((Curve) (object) outerJoins1Lists[i][outerJoins1Lists[i].Count - 1]).StartPointState =
                                    ((TrimCurve) allProbingCrvLists[i][countntrCrvsCrvs1]).StartPointState;
                                ((Curve) (object) outerJoins1Lists[i][outerJoins1Lists[i].Count - 1]).EndPointState =
                                    ((TrimCurve) allProbingCrvLists[i][countntrCrvsCrvs1]).EndPointState;
                            }
                        }
                    }
                });

                // Restored to the value saved before the parallel loop.
                RegenMode = rppOriginalValue;

                #endregion
            }

            #endregion

            #region block6

            List<ICurve> commonIrrelevantInners = new List<ICurve>();
            List<ICurve> relevantProbingInnerJoins = new List<ICurve>();
            List<ICurve> relevantInnerJoins2List = new List<ICurve>();            

            // The inverse of the earlier shift: the edges and owner surfaces collected below move
            // by +boxMin back to world coordinates.
            Translation translation2 = new Translation(translation);
            for (int i = 0; i < innerJoins1List.Count; i++)
            {
                ((Curve) (object) ((TrimCurve) innerJoins2List[i]).Edge).TransformBy(translation2);
                ((Curve) (object) ((TrimCurve) probingInnerJoinsList[i]).Edge).TransformBy(translation2);
                ((TrimCurve) innerJoins2List[i]).SurfaceOwner.TransformBy(translation2);
                ((TrimCurve) probingInnerJoinsList[i]).SurfaceOwner.TransformBy(translation2);
            }

            // The three lists are built in the same order, direct trims, then facets, then
            // regenerated curves, so index i stays aligned across them.
            commonIrrelevantInners.AddRange(innerJoins1List);
            relevantProbingInnerJoins.AddRange(innerJoins2List);
            relevantInnerJoins2List.AddRange(probingInnerJoinsList);

            // probingFacets themselves are transformed, while for the other two facet lists only
            // the trim edges move; the loop reads them by the index of probingFacets.
            for (int i = 0; i < probingFacets.Count; i++)
            {
                probingFacets[i].TransformBy(translation2);
                ((Curve) (object) ((TrimCurve) brepProbingFacets[i]).Edge).TransformBy(translation2);
                ((Curve) (object) ((TrimCurve) brepFacets[i]).Edge).TransformBy(translation2);
            }

            commonIrrelevantInners.AddRange(probingFacets);
            relevantProbingInnerJoins.AddRange(brepProbingFacets);
            relevantInnerJoins2List.AddRange(brepFacets);

            for (int i = 0; i < outerJoins1Lists.Length; i++)
            {
                if (outerJoins1Lists[i] != null)
                {
                    for (int j = 0; j < outerJoins1Lists[i].Count; j++)
                    {
                        commonIrrelevantInners.Add(outerJoins1Lists[i][j]);
                        // Trims are added only when the patch produced any, keeping the trim lists
                        // in step with the 3D curves.
                        if (outerJoins2Lists[i] != null && outerJoins2Lists[i].Count > 0)
                        {
                            TrimCurve tmpCrvSpltIdx = (TrimCurve) outerJoins2Lists[i][j];
                            TrimCurve tmpCrvSpltIdx2 = (TrimCurve) allProbingCrvLists[i][j];
                            ((Curve) (object) tmpCrvSpltIdx.Edge).TransformBy(translation2);
                            ((Curve) (object) tmpCrvSpltIdx2.Edge).TransformBy(translation2);
                            tmpCrvSpltIdx.SurfaceOwner.TransformBy(translation2);
                            tmpCrvSpltIdx2.SurfaceOwner.TransformBy(translation2);
                            relevantProbingInnerJoins.Add(tmpCrvSpltIdx);
                            relevantInnerJoins2List.Add(tmpCrvSpltIdx2);
                        }
                    }
                }
            }

            // Curves are returned whenever any exist, but the trim arrays are filled only when
            // both lists have the same length; otherwise they stay empty.
            if (commonIrrelevantInners.Count > 0)
            {
                if (relevantProbingInnerJoins.Count == relevantInnerJoins2List.Count)
                {
                    innerJoins1 = relevantProbingInnerJoins.ToArray();
                    innerJoins2 = relevantInnerJoins2List.ToArray();
                }
            
                return commonIrrelevantInners.ToArray();
            }

            #endregion
            return new ICurve[] { };
        }

        /// <summary>
        /// Chains inner join curves end to end and returns one curve per chain.
        /// ClearEffortTrimCurves runs first and may change all three lists through ref; innerJoins1
        /// and innerJoins2 are used only by it. An empty input returns an empty array without that
        /// call.
        /// </summary>
        private static ICurve[] EliminateInner(List<ICurve> innerJoinsLst, ref List<ICurve> innerJoins1,
                                               ref List<ICurve> innerJoins2, double sqTol)
        {
            if (innerJoinsLst.Count > 0)
            {
                ClearEffortTrimCurves(ref innerJoinsLst, ref innerJoins1, ref innerJoins2, sqTol);

                // Curves whose ends meet within sqTol join one chain; the two false flags are
                // passed as given.
                List<List<ICurve>> grid = Utility.AssembleChained(innerJoinsLst, sqTol, false, false);

                ICurve[] arrJustEliminatedInner = new ICurve[grid.Count];

                for (int i = 0; i < grid.Count; i++)
                {
                    List<ICurve> grid1 = grid[i];
                    // A single-curve chain is returned as is; longer chains are flattened to
                    // individual curves first, so a line plus a composite of two arcs becomes one
                    // composite of three segments.
                    if (grid1.Count == 1)
                    {
                        arrJustEliminatedInner[i] = grid1[0];
                    }
                    else
                    {
                        List<ICurve> vct = new List<ICurve>();
                        foreach (ICurve c in grid1)
                        {
                            ICurve[] testArr = c.GetIndividualCurves();
                            foreach (ICurve c1 in testArr)
                            {
                                vct.Add(c1);
                            }
                        }

                        arrJustEliminatedInner[i] = new CompositeCurve(vct, false);
                    }
                }
                
                return arrJustEliminatedInner;
            }

            return new ICurve[] { };
        }

        /// <summary>
        /// Tells whether the curve's start tangent runs against n_parent × n_probe, the cross
        /// product of the two surfaces' normals at the curve start, each found by inverting the
        /// point on its own surface with sqTol. With n_parent (0,0,1) and n_probe (1,0,0) the cross
        /// is (0,1,0): tangent (0,-1,0) gives dot -1 and true, tangent (0,1,0) gives 1 and false. A
        /// null curve gives false.
        /// </summary>
        private static bool ProbingSurfExitsFromInner(ICurve iCurve, Surface parent, Surface probingSrf, double sqTol)
        {
            bool isProbingSurfaceExitingInner = false;
            if (iCurve != null)
            {
                parent.PointInversion(iCurve.StartPoint, sqTol, out double u, out double v);
                probingSrf.PointInversion(iCurve.StartPoint, sqTol, out double u2, out double v2);
                Vector3D normalAtStrtPnt1 = parent.NormalAt(u, v);
                Vector3D normalAtStrtPnt2 = probingSrf.NormalAt(u2, v2);
                Vector3D cr1 = Vector3D.Cross(normalAtStrtPnt1, normalAtStrtPnt2);
                cr1.Normalize();
                iCurve.StartTangent.Normalize();
                // Any dot below Utility.Tolerance counts, so a tangent perpendicular to the cross
                // direction also returns true.
                isProbingSurfaceExitingInner = Vector3D.Dot(cr1, iCurve.StartTangent) < Utility.Tolerance;
            }

            return isProbingSurfaceExitingInner;
        }

        /// <summary>
        /// Turns the seed points of one patch into join points written into points. Each seed has
        /// start points searched on both surfaces and is marked as the beginning of a join, so a
        /// second call takes the other branch. The value named squareTolerance is forwarded
        /// unchanged to each Surface call; Intersect passes the overlap diagonal here.
        /// </summary>
        private void RefineIntersectionPoints(List<Point3D> list, Surface cboundrysrfslctnSrf, Surface probingSurf,
            double squareTolerance, Vector3D translation, bool? isDegenerate, List<Point3D> points)
        {
            List<Point3D> tmpPnts = new List<Point3D>();
            for (int i = 0; i < list.Count; i++)
            {
                InitialPoint crntCnt = (InitialPoint)list[i];
                bool isYZCoordEqual = true;

                // A seed without an owner edge (index -1) keeps the flag true; with one, it is
                // true only when the edge has at least two parents and the first two are the same
                // face.
                if (crntCnt.ownerEdgeIdx > -1)
                {
                    Edge edg = Edges[crntCnt.ownerEdgeIdx];
                    isYZCoordEqual = edg.Parents.Length > 1 && edg.Parents[0] == edg.Parents[1];
                }

                // A non-null isDegenerate overrides the per-point default, which is the negation
                // of isFromClosedEdgeSurface.
                bool isDgngFrmClsdEdgSrfc = isDegenerate.HasValue ? isDegenerate.Value : !crntCnt.isFromClosedEdgeSurface;

                if (!crntCnt.isBeginningPointOfJoin)
                {
                    // For a fresh seed the location test, general or closed-edge variant, decides
                    // couldGoOut; seeds already marked as join beginnings pass true.
                    bool couldGoOut = isDgngFrmClsdEdgSrfc ? Surface.LocatePoint(crntCnt, cboundrysrfslctnSrf, probingSurf, squareTolerance) == Surface.PointLocationType.Outside : 
                        Surface.LocatePointOnClosedEdge(crntCnt, cboundrysrfslctnSrf, probingSurf, squareTolerance) == Surface.PointLocationType.Outside;

                    Surface.FindStartPoints(crntCnt, cboundrysrfslctnSrf, probingSurf, tmpPnts, squareTolerance, isDgngFrmClsdEdgSrfc, couldGoOut, isYZCoordEqual);
                    crntCnt.isBeginningPointOfJoin = true;
                }
                else
                {
                    Surface.FindStartPoints(crntCnt, cboundrysrfslctnSrf, probingSurf, tmpPnts, squareTolerance, isDgngFrmClsdEdgSrfc, true, isYZCoordEqual);
                }

                // The patch surface is searched with true and the probing surface with false.
                Surface.SearchStartOfNextPointInCCL(crntCnt, cboundrysrfslctnSrf, true, squareTolerance);
                Surface.SearchStartOfNextPointInCCL(crntCnt, probingSurf, false, squareTolerance);
            }

            // Start points from all seeds are collected together once the loop ends, and the
            // result goes into points.
            Surface.CollectJoinPoints(cboundrysrfslctnSrf, probingSurf, squareTolerance, tmpPnts, translation, true, ref points);
        }

        /// <summary>
        /// Finds, on the face sharing point's owner edge, the matching seed point near location and
        /// turns it into a join beginning carrying both parameter pairs and first derivatives.
        /// point.ownerEdgeIdx must index Edges, and parentIdx names the face the point came from.
        /// </summary>
        private void MarkNeighbourJoinPoint(InitialPoint point, Point3D location, Surface surface,
            Dictionary<SurfacePatchKey, List<Point3D>> intersectionPoints, bool useFirstParameters, int parentIdx)
        {
            // Edges with a single parent face have no neighbour, so nothing is marked.
            if (Edges[point.ownerEdgeIdx].Parents.Length < 2)
            {
                return;
            }

            // The neighbour is the other parent; if parentIdx equals neither of the first two,
            // Parents[0] is chosen.
            int neighbourIdx = parentIdx == Edges[point.ownerEdgeIdx].Parents[0]
                ? Edges[point.ownerEdgeIdx].Parents[1]
                : Edges[point.ownerEdgeIdx].Parents[0];

            Point3D boxMin, boxMax;
            if (point.ownerSurface != null)
            {
                point.ownerSurface.ControlBoundingBox(out boxMin, out boxMax);
            }
            else
            {
                surface.ControlBoundingBox(out boxMin, out boxMax);
            }

            // The match tolerance scales with the owner surface's control box: a diagonal of 200
            // gives 200 × Utility.Tolerance.
            double tolerance = new Size3D(boxMin, boxMax).Diagonal * Utility.Tolerance;

            bool found = false;
            InitialPoint match = null;
            foreach (KeyValuePair<SurfacePatchKey, List<Point3D>> pair in intersectionPoints)
            {
                // Only the first candidate counts: on the same edge, within tolerance and not yet
                // a join beginning; later pairs are skipped once found is set.
                if (!found && pair.Key.parentIdx == neighbourIdx)
                {
                    foreach (InitialPoint candidate in pair.Value)
                    {
                        if (candidate.ownerEdgeIdx == point.ownerEdgeIdx && candidate.DistanceTo(location) < tolerance && !candidate.isBeginningPointOfJoin)
                        {
                            match = candidate;
                            found = true;
                            break;
                        }
                    }
                }
            }

            if (found)
            {
                // point is projected onto the surface owning the match's start curve, giving the
                // match's (u, v); the match is then marked so it is not picked again.
                Surface matchSurface = match.startPointCurveOwner;
                matchSurface.Project(point, out double u, out double v);
                match.isBeginningPointOfJoin = true;
                // Evaluate with order 1 gives Du at [1, 0] and Dv at [0, 1].
                Vector3D[,] matchDerivatives = matchSurface.Evaluate(u, v, 1);
                Vector3D matchDu = matchDerivatives[1, 0];
                Vector3D matchDv = matchDerivatives[0, 1];

                // With useFirstParameters, point's (u, v) on surface come first and the match's
                // parameters second; otherwise the match's parameters come first and point's (s,
                // t) second, with the derivative pairs ordered the same way.
                if (useFirstParameters)
                {
                    Vector3D[,] derivatives = surface.Evaluate(point.u, point.v, 1);
                    Surface.UpdateInitialPoint(match, point.u, point.v, u, v, null, 1, point, derivatives[1, 0], derivatives[0, 1], matchDu, matchDv);
                    return;
                }

                Vector3D[,] derivatives2 = surface.Evaluate(point.s, point.t, 1);
                Surface.UpdateInitialPoint(match, u, v, point.s, point.t, null, 1, point, matchDu, matchDv, derivatives2[1, 0], derivatives2[0, 1]);
            }
        }
    }
}
