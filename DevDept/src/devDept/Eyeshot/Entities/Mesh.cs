using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using devDept.Geometry;
using devDept.Serialization;

namespace devDept.Eyeshot.Entities
{
    public partial class Mesh : Entity, IFace, ICloneable, ITriangles, IFaceSelectable, ISelectableSubItems
    {
        #region WeldFreeEdges

        /// <summary>
        /// Deprecated.
        /// </summary>
        [Obsolete("Does not actually skip any vertices anymore. Please use Weld instead.")]
        public void WeldFreeEdges()
        {
            Weld();
        }

        /// <summary>
        /// Gets the default distance used to merge vertices.
        /// </summary>
        private double GetWeldMaxGap()
        {
            // localMin is null until the bounding box has been computed, so the tolerance comes
            // from the vertices themselves instead of the box diagonal.
            return localMin == null ? Utility.GetWeldTolerance(_vertices) : Utility.GetWeldTolerance(BoxSize.Diagonal);
        }

        /// <summary>
        /// Welds coincident vertices.
        /// </summary>
        /// <param name="keepEdges">Set to true to keep and update the edges, false to discard them.</param>
        internal void WeldTriangles(bool keepEdges, bool considerColors, bool weldVertices)
        {
            WeldTriangles(GetWeldMaxGap(), keepEdges, considerColors, weldVertices);
        }

        /// <summary>
        /// Welds coincident vertices.
        /// </summary>
        /// <param name="keepEdges">Set to true to keep and update the edges, false to discard them.</param>
        /// <param name="maxGap">Distance between two vertices to merge them.</param>
        internal void WeldTriangles(double maxGap, bool keepEdges, bool considerColors, bool weldVertices)
        {
            // Merges vertices closer than maxGap and remaps triangle indices, and edge indices too
            // when keepEdges is true. Passing null for edges lets the helper skip them, so they
            // are cleared afterwards rather than left pointing at old vertex indices.
            Utility.WeldVertices(triangles, keepEdges ? edges : null, _vertices, out IndexTriangle[] newTriangles, out Point3D[] newVertices, maxGap, considerColors, weldVertices);
            _vertices = newVertices;

            triangles = newTriangles;

            if (!keepEdges)
                edges = null;

            // Vertex and triangle arrays were replaced, so the graphics data must be rebuilt and
            // compiled again.
            RegenMode = regenType.RegenAndCompile;
        }

        /// <summary>
        /// Welds the vertices closer than the specified distance.
        /// </summary>
        /// <param name="maxGap">Distance between two vertices to merge them.</param>
        public void WeldQuadratic(double maxGap)
        {
            WeldTriangles(maxGap, false, true, true);
        }

        /// <summary>
        /// Deprecated.
        /// </summary>
        /// <param name="maxGap">Distance between two vertices to merge them.</param>
        [Obsolete("Does not actually skip any vertices anymore. Please use WeldQuadratic instead.")]
        public void WeldFreeEdgesQuadratic(double maxGap)
        {
            WeldQuadratic(maxGap);
        }

        #endregion

        /// <summary>
        /// Returns the closest triangle in the mesh that is hit by the specified segment.
        /// </summary>
        /// <param name="transf">Transformation to apply before performing the hit.</param>
        /// <param name="seg">Segment used in the query.</param>
        /// <returns>A list of HitTriangle sorted by distance from the near plane.</returns>
        public IList<HitTriangle> FindClosestTriangle(Transformation transf, Segment3D seg)
        {
            if (octree == null)
            {
                var closestTriangle = Utility.FindClosestTriangle(transf, seg, _vertices, triangles);
                // Without an octree every triangle is tested; both paths return hits ordered by
                // distance.
                return closestTriangle.Values;
            }
            else
            {
                var sorted = new SortedList<double, HitTriangle>();
                octree.FindClosestTriangle(seg, transf, sorted);
                return sorted.Values;
            }
        }

        /// <summary>
        /// Creates a mesh from an array of points.
        /// </summary>
        /// <param name="v">Array containing 3 consecutive points for each triangle.</param>
        public void FromTriangles(Point3D[] v)
        {
            // Groups points that are exactly equal (no tolerance) into one shared vertex. Group
            // numbers follow first appearance: for points A,B,C,A,C,D the groups are 0,1,2,0,2,3,
            // giving 4 vertices and triangles (0,1,2) and (0,2,3). The search compares every pair,
            // so the cost grows with the square of the point count.
            int[] vertexIndexToVertexBrotherHood;
            int i, j, k, c, q, brotherHoodIndex;
            int vCount = v.Length;

            #region Finds out the brotherHoodIndex of each vertex

            vertexIndexToVertexBrotherHood = new int[vCount];

            for (q = 0; q < vCount; q++)
            {
                vertexIndexToVertexBrotherHood[q] = -1; // not yet assigned
            }

            c = 0;

            for (i = 0; i < vCount; i++)
            {
                if (vertexIndexToVertexBrotherHood[i] == -1) // vertex not yet assigned
                {
                    vertexIndexToVertexBrotherHood[i] = c;
                    // searches for equal vertices 
                    for (j = i; j < vCount; j++)
                    {
                        if (vertexIndexToVertexBrotherHood[j] == -1 &&
                            v[i].X == v[j].X &&
                            v[i].Y == v[j].Y &&
                            v[i].Z == v[j].Z)
                        {
                            vertexIndexToVertexBrotherHood[j] = c;
                        }
                    }
                    c++;
                }
            }

            #endregion

            // Integer division drops any trailing one or two points from the triangles, but they
            // still become vertices below.
            int tCount = v.Length / 3;
            triangles = new SmoothTriangle[tCount];
            for (k = 0; k < tCount; k++)
            {
                triangles[k] = new SmoothTriangle(
                    vertexIndexToVertexBrotherHood[k * 3],
                    vertexIndexToVertexBrotherHood[k * 3 + 1],
                    vertexIndexToVertexBrotherHood[k * 3 + 2],
                    0, 0, 0);
            }

            // Equal points write the same value to their shared slot, so the last write does not
            // matter.
            _vertices = new Point3D[c];

            for (brotherHoodIndex = 0; brotherHoodIndex < v.Length; brotherHoodIndex++)
            {
                _vertices[vertexIndexToVertexBrotherHood[brotherHoodIndex]] = v[brotherHoodIndex];
            }
        }

        #region GetObjectData

        public override EntitySurrogate ConvertToSurrogate()
        {
            return new MeshSurrogate(this);
        }

        /// <summary>
        /// Checks whether the mesh holds its normals and the edges it needs.
        /// </summary>
        internal override bool HasNormalsAndEdges()
        {
            return
                Normals != null &&
                Normals.Length > 0 &&
                (EdgeStyle == edgeStyleType.Custom || (Edges != null && Edges.Length > 0));
        }

        /// <summary>
        /// Fills in the SerializationInfo with the necessary data to perform serialization by the BinaryFormatter engine
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            base.GetObjectData(info, ctxt);

            #region Write
            #pragma warning disable format
            info.AddValue("localMin", localMin);
            info.AddValue("localMax", localMax);
            info.AddValue("regenMode", regenMode);
            info.AddValue("_vertices", _vertices);
            info.AddValue("triangles", triangles);
            info.AddValue("color", color);
            info.AddValue("colorArray", colorArray);
            info.AddValue("edges", edges);
            info.AddValue("edgeLengths", edgeLengths);
            info.AddValue("edgeStyle", edgeStyle);
            info.AddValue("edgeColor", edgeColor);
            info.AddValue("lightWeight", lightWeight);
            #pragma warning restore format
            #endregion
        }

        #endregion

        /// <summary>
        /// Calculates tight bounding box of the entity taking account all transformations.
        /// Slower than method "GetBoundingBox".
        /// Must be called only after "BoundingBox" object has been initialized.
        /// </summary>
        /// <param name="blocks">All blocks in the scene. The variable is passed by the viewport. Do not pass in anything else.</param>
        /// <param name="layers">All layers in the scene. The variable is passed by the viewport. Do not pass in anything else.</param>
        public override Point3D[] EstimateBoundingBox(BlockKeyedCollection blocks, LayerKeyedCollection layers)
        {
            // When a regen is pending the stored box may be stale, so vertex samples are returned
            // instead.
            if (RegenMode == regenType.RegenAndCompile)
                return Utility.GetSampling(_vertices);

            return new Point3D[] { BoxMin, BoxMax };
        }

        public override bool IsValid(System.Text.StringBuilder log = null)
        {
            if (edgeStyle == edgeStyleType.Custom && (edges == null || edges.Length == 0))
            {
                log?.AppendLine("edges null or zero length");
                return false;
            }

            if (_vertices == null)
            {
                log?.AppendLine("vertices == null");
                return false;
            }

            for (int i = 0; i < _vertices.Length; i++)
                if (_vertices[i] == null)
                {
                    log?.AppendLine($"vertices[{i}] == null");
                    return false;
                }

            if (triangles == null)
            {
                log?.AppendLine("triangles == null");
                return false;
            }

            for (int i = 0; i < triangles.Length; i++)
                if (triangles[i] == null)
                {
                    log?.AppendLine($"triangles[{i}] == null");
                    return false;
                }

            return base.IsValid(log);
        }

        #region Area, Volume, Edges extraction

        /// <summary>
        /// Gets a value indicating whether the mesh is closed.
        /// </summary>
        public bool IsClosed
        {
            get
            {
                // Each outer edge row holds two vertex indices, the owning triangle and the
                // adjacent triangle, with -1 in column 3 when no second triangle shares the edge;
                // one such free edge makes the mesh open.
                int[,] edges = outerEdges;

                if (edges == null)
                {
                    getOuterEdges();
                    edges = outerEdges;

                    // In LightWeight mode the computed edges are not kept, so they are rebuilt on
                    // every call.
                    if (LightWeight)
                        outerEdges = null;
                }

                for (int i = 0; i < edges.GetLength(0); i++)
                {
                    if (edges[i, 3] == -1)
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Calculates the surface area of the mesh.
        /// </summary>
        /// <param name="centroid">Centroid of the mesh.</param>
        /// <returns>Surface area of the mesh.</returns>
        public double GetArea(out Point3D centroid)
        {
            var areaProp = new AreaProperties();
            areaProp.Add(this);
            centroid = areaProp.Centroid;
            return areaProp.Area;
        }

        /// <summary>
        /// Calculates the volume of the mesh.
        /// </summary>
        /// <param name="centroid">Centroid of the mesh.</param>
        /// <returns>Volume of the mesh.</returns>
        public double GetVolume(out Point3D centroid)
        {
            var vol = new VolumeProperties();
            vol.Add(this);
            centroid = vol.Centroid;
            return vol.Volume;
        }

        /// <summary>
        /// Computes the principal axes of the mesh entity.
        /// </summary>
        /// <param name="axisX">Out. First principal axis. Valid only for non planar meshes.</param>
        /// <param name="axisY">Out. Second principal axis.</param>
        /// <param name="axisZ">Out. Third principal axis.</param>
        /// <param name="ix">Out. Second moment of area about the X centroidal axis.</param>
        /// <param name="iy">Out. Second moment of area about the Y centroidal axis.</param>
        /// <param name="iz">Out. Second moment of area about the Z centroidal axis.</param>
        public void GetPrincipalAxes(out Vector3D axisX, out Vector3D axisY, out Vector3D axisZ, out double ix, out double iy, out double iz)
        {
            var prop = new VolumeProperties();
            prop.Add(this);
            prop.GetPrincipalAxes(prop.Volume, prop.Centroid, out axisX, out axisY, out axisZ, out ix, out iy, out iz);
        }

        /// <summary>
        /// Computes the principal axes of the mesh entity.
        /// </summary>
        /// <param name="axisX">Out. First principal axis. Valid only for non planar meshes.</param>
        /// <param name="axisY">Out. Second principal axis.</param>
        /// <param name="axisZ">Out. Third principal axis.</param>
        public void GetPrincipalAxes(out Vector3D axisX, out Vector3D axisY, out Vector3D axisZ)
        {
            GetPrincipalAxes(out axisX, out axisY, out axisZ, out _, out _, out _);
        }

        #endregion

        // -------------------------------------------------------------------------------------
        // Independent Methods
        // -------------------------------------------------------------------------------------

        #region LightWeight

        /// <summary>
        /// Gets or sets a value indicating whether the drawing of the Mesh should try to conserve memory at the expense of rendering speed.
        /// </summary>
        public bool LightWeight
        {
            get => lightWeight;
            set
            {
                // Turning LightWeight off needs the edge data dropped while it was on, so a full
                // regen is requested.
                if (value != lightWeight && !value)
                    RegenMode = regenType.RegenAndCompile;

                lightWeight = value;

                // LightWeight keeps no edge, drawing-edge or adjacency caches; they are released
                // here.
                if (value)
                {
                    edges = null;
                    drawEdgesData?.Dispose();
                    outerEdges = null;
                    adjacentTriangles = null;
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets the facet of the mesh starting at the specified triangle by visiting all adjacent triangles with an angle (normals dot product) lower than the provided one.
        /// </summary>
        /// <param name="triangleIndex">The index of the starting triangle.</param>
        /// <param name="adjacentNormalAngle">Angle expressed in radians.</param>
        public List<int> GetFaceTriangles(int triangleIndex, double adjacentNormalAngle)
        {
            return GetAdjacentFaces(triangleIndex, adjacentNormalAngle);
        }

        /// <summary>
        /// Gets the facet of the mesh starting at the specified triangle by visiting all adjacent triangles with an angle (normals dot product) lower than the provided one.
        /// </summary>
        /// <param name="triangleIndex">The index of the starting triangle.</param>
        /// <param name="adjacentNormalAngle">Angle expressed in radians.</param>
        internal List<int> GetAdjacentFaces(int triangleIndex, double adjacentNormalAngle)
        {
            bool[] assigned = new bool[Triangles.Length];
            var list = new List<int>();
            Utility.GetEdgesWithoutDuplicates(Triangles, Vertices.Length, out LinkedList<SharedEdge>[] edges);
            visitAdjacent(triangleIndex, assigned, edges, adjacentNormalAngle, list);
            return list;
        }

        /// <summary>
        /// Depth-first flood over triangles sharing an edge. Pushing to the front makes the list a
        /// stack. A triangle may be pushed more than once, so the assigned check happens when it is
        /// popped, not when it is pushed.
        /// </summary>
        void visitAdjacent(int startingTriangleIndex, bool[] assigned, LinkedList<SharedEdge>[] edges, double adjacentNormalAngle, List<int> list)
        {
            var std = new LinkedList<int>();
            std.AddFirst(startingTriangleIndex);
            while (std.First != null)
            {
                int triangleIndex = std.First.Value;
                std.RemoveFirst();
                IndexTriangle it = Triangles[triangleIndex];
                Vector3D triangleNormal = getNormal(triangleIndex);
                // Shared edges are stored under their lower vertex index with V2 as the higher
                // one, so the three vertices are sorted to look up the edges (min,med), (min,max)
                // and (med,max).
                var vertexIndexes = new List<int>(new int[] { it.V1, it.V2, it.V3 });
                vertexIndexes.Sort();
                int minIndex = vertexIndexes[0];
                int medIndex = vertexIndexes[1];
                int maxIndex = vertexIndexes[2];
                if (!assigned[triangleIndex])
                {
                    assigned[triangleIndex] = true;
                    list.Add(triangleIndex);
                    foreach (SharedEdge se in edges[minIndex])
                    {
                        if (se.V2 == medIndex)
                        {
                            testEdgeForStack(triangleIndex, assigned, triangleNormal, adjacentNormalAngle, se, std);
                        }
                        else if (se.V2 == maxIndex)
                        {
                            testEdgeForStack(triangleIndex, assigned, triangleNormal, adjacentNormalAngle, se, std);
                        }
                    }
                    foreach (SharedEdge se in edges[medIndex])
                    {
                        if (se.V2 == maxIndex)
                        {
                            testEdgeForStack(triangleIndex, assigned, triangleNormal, adjacentNormalAngle, se, std);
                            // Only one shared edge joins med and max, so the search can stop at
                            // the first match.
                            break;
                        }
                    }
                }
            }
        }

        void testEdgeForStack(int triangleIndex, bool[] assigned, Vector3D triangleNormal, double normalTolerance, SharedEdge se, LinkedList<int> std)
        {
            // Each shared edge keeps the two triangles as Mum and Dad; the neighbour is whichever
            // is not the current triangle. Dad is negative when the edge belongs to one triangle
            // only.
            if (se.Mum == triangleIndex)
            {
                int di = se.Dad;
                if (se.Dad >= 0 && !assigned[di])
                {
                    Vector3D dadNormal = getNormal(di);
                    // The comparison is strict, so a neighbour exactly at the tolerance angle is
                    // not joined.
                    if (Vector3D.AngleBetween(triangleNormal, dadNormal) < normalTolerance)
                        std.AddFirst(di);
                }
            }
            else
            {
                if (!assigned[se.Mum])
                {
                    int mi = se.Mum;
                    Vector3D dadNormal = getNormal(mi);
                    if (Vector3D.AngleBetween(triangleNormal, dadNormal) < normalTolerance)
                        std.AddFirst(mi);
                }
            }
        }

        /// <summary>
        /// Gets original triangle normal or averaged vertex normals if triangle is smooth.
        /// </summary>
        /// <param name="triangleIndex">The index of the triangle.</param>
        private Vector3D getNormal(int triangleIndex)
        {
            IndexTriangle it = Triangles[triangleIndex];
            Vector3D triangleNormal;
            // Smooth triangles carry per-vertex normal indices, which are summed and normalized.
            // Other triangles read Normals at the triangle index, so Normals must then hold one
            // entry per triangle.
            if (it is ITriangleSupportsNormals tsn)
            {
                triangleNormal = Normals[tsn.N1] + Normals[tsn.N2] + Normals[tsn.N3];
                triangleNormal.Normalize();
            }
            else
                triangleNormal = Normals[triangleIndex];
            return triangleNormal;
        }

        #region Conversion Methods

        /// <summary>
        /// Converts the mesh into a Mesh.
        /// </summary>
        /// <param name="deviation">Tessellation deviation value.</param>
        /// <param name="angle">Per vertex approximation value for type 'ColorRamp'.</param>
        /// <param name="nature">Mesh nature.</param>
        /// <param name="weld">Tries to make a closed shell by removing duplicates when set to true.</param>
        /// <returns>Converted mesh.</returns>
        public Mesh ConvertToMesh(double deviation = 0.0, double angle = 0.0, natureType nature = natureType.Smooth, bool weld = true)
        {
            var myMesh = new Mesh(0, 0, nature);

            int i;

            //************************   Vertices  ***********************************
            int vertNum = _vertices.Length;
            myMesh._vertices = new Point3D[vertNum];
            Point3D myVertex;

            for (i = 0; i < vertNum; i++)
            {
                myVertex = _vertices[i];

                if (nature == natureType.MulticolorPlain || nature == natureType.MulticolorSmooth)
                {
                    // Multicolor natures give every vertex the entity colour.
                    myMesh.Vertices[i] = new PointRGB(myVertex.X, myVertex.Y, myVertex.Z, Color.R, Color.G, Color.B);
                }
                else
                {
                    myMesh.Vertices[i] = new Point3D(myVertex.X, myVertex.Y, myVertex.Z);
                }
            }
            //************************   Triangles   *************************
            int triNum = triangles.Length;

            myMesh.Triangles = new IndexTriangle[triNum];

            for (i = 0; i < triNum; i++)
            {
                IndexTriangle tri = triangles[i];

                switch (nature)
                {
                    case natureType.Plain: myMesh.Triangles[i] = new IndexTriangle(tri.V1, tri.V2, tri.V3); break;
                    case natureType.ColorPlain:
                    case natureType.MulticolorPlain: myMesh.Triangles[i] = new ColorTriangle(tri.V1, tri.V2, tri.V3, Color); break;
                    // Rich and smooth triangles reuse the vertex indices as normal and texture
                    // indices.
                    case natureType.RichPlain: myMesh.Triangles[i] = new RichTriangle(tri.V1, tri.V2, tri.V3, tri.V1, tri.V2, tri.V3); break;
                    case natureType.Smooth: myMesh.Triangles[i] = new SmoothTriangle(tri.V1, tri.V2, tri.V3); break;
                    case natureType.ColorSmooth:
                    case natureType.MulticolorSmooth: myMesh.Triangles[i] = new ColorSmoothTriangle(tri.V1, tri.V2, tri.V3, Color); break;
                    case natureType.RichSmooth: myMesh.Triangles[i] = new RichSmoothTriangle(tri.V1, tri.V2, tri.V3, tri.V1, tri.V2, tri.V3, tri.V1, tri.V2, tri.V3); break;
                }
            }

            myMesh.CopyAttributes(this);
            return myMesh;
        }

        /// <summary>
        /// Converts the mesh into an array of surfaces, where each face of the mesh is converted into a Region.
        /// </summary>
        public Surface[] ConvertToSurfaces()
        {
            var res = new Surface[triangles.Length];

            for (int i = 0; i < triangles.Length; i++)
            {
                IndexTriangle t = triangles[i];
                // Each triangle becomes its own planar region; vertices are projected onto its
                // plane so the outline is planar.
                Plane p = new Plane(_vertices[t.V1], _vertices[t.V2], _vertices[t.V3]);
                var outline = new CompositeCurve(
                    new Line(p, p.Project(_vertices[t.V1]), p.Project(_vertices[t.V2])),
                    new Line(p, p.Project(_vertices[t.V2]), p.Project(_vertices[t.V3])),
                    new Line(p, p.Project(_vertices[t.V3]), p.Project(_vertices[t.V1])));

                Region r = new Region(outline, p);
                r.CopyAttributes(this);

                res[i] = (Surface)r.ConvertToSurface();
            }
            return res;
        }

        /// <summary>
        /// Converts the mesh into a Brep.
        /// </summary>
        /// <param name="mergeFaces">Set to true to merge adjacent co-planar triangles into one single planar Face.</param>
        /// <param name="mergeEdges">Set to true to merge compatible Edges into one single more "complex" Edge when possible.</param>
        public Brep ConvertToBrep(bool mergeFaces = true, bool mergeEdges = true)
        {
            return mergeFaces ? convertToBrepMergeFaces(mergeEdges) : convertToBrepPlain();
        }

        private Brep convertToBrepMergeFaces(bool mergeEdges)
        {
            // Outer edges give the triangle pairs sharing each edge, used below to build the
            // adjacency sets.
            if (outerEdges == null)
                getOuterEdges();

            // Stores the Plane for each triangle
            Plane[] trianglePlanes = new Plane[triangles.Length];

            for (int i = 0; i < triangles.Length; i++)
            {
                var t = triangles[i];
                trianglePlanes[i] = new Plane(_vertices[t.V1], _vertices[t.V2], _vertices[t.V3]);
            }

            // Adjacent triangles of each triangle
            var myVertices = new HashSet<int>[triangles.Length];

            for (int j = 0; j < triangles.Length; j++)
            {
                myVertices[j] = new HashSet<int>(3);
            }

            // Fill each index of the HashSet array with indexes to triangles
            for (int j = 0; j < outerEdges.GetLength(0); j++)
            {
                int tri = outerEdges[j, 2];
                int adj = outerEdges[j, 3];
                // Free edges (-1) and degenerate self-pairs add no adjacency.
                if ((tri >= 0) && (adj >= 0) && (tri != adj))
                {
                    myVertices[tri].Add(adj);
                    myVertices[adj].Add(tri);
                }
            }

            // Each column holds a group of connected co-planar triangles
            List<List<int>> contourColumns = new List<List<int>>(triangles.Length);

            // Vector of visited elements for a triangle
            bool[] visited = new bool[triangles.Length];

            int count = 0;
            var stack = new Stack<int>(triangles.Length);

            // Each pass starts from the lowest unvisited triangle and collects every triangle
            // reachable through shared edges whose planes coincide within Utility.Tolerance; each
            // group becomes one planar face.
            for (int marker = 0; count < triangles.Length; marker++)
            {
                while (marker < triangles.Length && visited[marker])
                    marker++;

                if (marker >= triangles.Length)
                    break;

                // Identifies connected triangles and splits them into different columns
                var column = new List<int>();
                stack.Push(marker);
                visited[marker] = true;
                count++;

                while (stack.Count > 0)
                {
                    int i = stack.Pop();
                    column.Add(i);

                    foreach (var j in myVertices[i])
                    {
                        if (visited[j] == false && Plane.Intersection(trianglePlanes[i], trianglePlanes[j], Utility.Tolerance, out _) == planeIntersectionType.Coincide)
                        {
                            visited[j] = true;
                            count++;
                            stack.Push(j);
                        }
                    }
                }

                contourColumns.Add(column);
            }

            bool[] lastItemCollinearToStart;
            List<ICurve> trianglesContour;

            var surfaces = new List<Surface>();

            // Process each column
            for (int ix = 0; ix < contourColumns.Count; ix++)
            {
                List<int> currentColumn = contourColumns[ix];
                var boundary = new HashSet<(int, int)>();

                // Keeps the oriented edges that are not shared by two triangles of the column
                foreach (int triangleIndex in currentColumn)
                {
                    var t = triangles[triangleIndex];

                    if (boundary.Contains((t.V2, t.V1)))
                        boundary.Remove((t.V2, t.V1));
                    else
                        boundary.Add((t.V1, t.V2));

                    if (boundary.Contains((t.V3, t.V2)))
                        boundary.Remove((t.V3, t.V2));
                    else
                        boundary.Add((t.V2, t.V3));

                    if (boundary.Contains((t.V1, t.V3)))
                        boundary.Remove((t.V1, t.V3));
                    else
                        boundary.Add((t.V3, t.V1));
                }

                trianglesContour = new List<ICurve>();
                // Each pass follows connected boundary edges until it returns to its first vertex,
                // giving one closed loop; groups with holes yield several loops.
                while (boundary.Count > 0)
                {
                    var edge = new EdgeCursor { adjacentIndexes = Enumerable.ElementAt(boundary, 0) };

                    var curve = new List<Line> { new Line(_vertices[edge.adjacentIndexes.Item1], _vertices[edge.adjacentIndexes.Item2]) };

                    boundary.Remove(edge.adjacentIndexes);

                    int vFirst = edge.adjacentIndexes.Item1;
                    while (edge.adjacentIndexes.Item2 != vFirst)
                    {
                        edge.adjacentIndexes = boundary.First(edge.CheckAdjacent);
                        curve.Add(new Line(_vertices[edge.adjacentIndexes.Item1], _vertices[edge.adjacentIndexes.Item2]));
                        boundary.Remove(edge.adjacentIndexes);
                    }

                    if (mergeEdges)
                    {
                        var lines = new List<Line>();

                        // Entry j is true when segment j and the next one point the same way, so
                        // they can become one line.
                        lastItemCollinearToStart = new bool[curve.Count];

                        for (int j = 0; j < curve.Count; j++)
                        {
                            var line0 = curve[j];
                            var line1 = curve[(j + 1) % curve.Count];
                            lastItemCollinearToStart[j] = Vector3D.AreCoincident(line0.Tangent, line1.Tangent);
                        }

                        // The merged loop starts just after the first corner, so no straight run
                        // is split at the loop start. If every segment is collinear, high stays 0.
                        int high = 0;
                        for (int k = 0; k < lastItemCollinearToStart.Length; k++)
                        {
                            if (!lastItemCollinearToStart[k])
                            {
                                high = (k + 1) % lastItemCollinearToStart.Length;
                                break;
                            }
                        }

                        Point3D start = null;
                        for (int k = 0; k < curve.Count; k++)
                        {
                            var index = (high + k) % curve.Count;

                            if (start == null)
                                start = curve[index].StartPoint;

                            // A line is emitted only at a corner, spanning from the start of the
                            // current straight run to the end of this segment. For a square side
                            // split into three segments, the three become a single line.
                            if (!lastItemCollinearToStart[index])
                            {
                                lines.Add(new Line(start, curve[index].EndPoint));
                                start = null;
                            }
                        }

                        trianglesContour.Add(new CompositeCurve(lines));
                    }
                    else
                    {
                        trianglesContour.Add(new CompositeCurve(curve));
                    }
                }

                // All triangles of the group share a plane within tolerance, so the first one's
                // plane is used for the whole group.
                var plane = trianglePlanes[currentColumn[0]];
                var regions = Utility.DetectRegionsFromContours(trianglesContour, plane, false);

                foreach (var region in regions)
                {
                    surfaces.Add((Surface)region.ConvertToSurface());
                }
            }

            // Planar faces are sewn into a solid using Utility.JoinTolerance.
            var solidifier = new Solidifier(surfaces, Utility.JoinTolerance);
            solidifier.DoWork();
            var brep = solidifier.Result;
            brep.CopyAttributes(this);
            return brep;
        }

        private Brep convertToBrepPlain()
        {
            var bv = new Brep.Vertex[_vertices.Length];
            for (int i = 0; i < _vertices.Length; i++)
                bv[i] = new Brep.Vertex(_vertices[i].X, _vertices[i].Y, _vertices[i].Z);

            if (outerEdges == null)
                getOuterEdges();

            // One Brep edge per outer edge row, recorded only in the direction it was stored.
            var bes = new Brep.Edge[outerEdges.GetLength(0)];

            var edgesDic = new Dictionary<(int, int), int>();
            for (int i = 0; i < outerEdges.GetLength(0); i++)
            {
                bes[i] = new Brep.Edge(new Line((Point3D)_vertices[outerEdges[i, 0]].Clone(), (Point3D)_vertices[outerEdges[i, 1]].Clone()), outerEdges[i, 0], outerEdges[i, 1]);
                edgesDic[(outerEdges[i, 0], outerEdges[i, 1])] = i;
            }

            Brep.Face[] bfs = new Brep.Face[triangles.Length];
            for (int i = 0; i < triangles.Length; i++)
            {
                var t = triangles[i];
                var p = new PlanarSurf(new Plane(_vertices[t.V1], _vertices[t.V2], _vertices[t.V3]));

                // Each triangle side finds its shared edge and whether it runs with (true) or
                // against (false) the stored direction.
                int indexEdge12 = getEdgeIndex(t.V1, t.V2, out bool dirEdge12, edgesDic);
                int indexEdge23 = getEdgeIndex(t.V2, t.V3, out bool dirEdge23, edgesDic);
                int indexEdge31 = getEdgeIndex(t.V3, t.V1, out bool dirEdge31, edgesDic);

                var boes = new Brep.OrientedEdge[]
                {
                    new Brep.OrientedEdge(indexEdge12, dirEdge12),
                    new Brep.OrientedEdge(indexEdge23, dirEdge23),
                    new Brep.OrientedEdge(indexEdge31, dirEdge31)
                };

                var bf = new Brep.Face(p, new Brep.Loop(boes));
                bfs[i] = bf;
            }

            var result = new Brep(bv, bes, bfs);

            result.CopyAttributes(this);
            return result;
        }

        private static int getEdgeIndex(int v1, int v2, out bool dirEdge, Dictionary<(int, int), int> edgesDic)
        {
            // Looks up the edge in stored order first, then reversed; every triangle side is
            // expected to be among the outer edges.
            bool b = edgesDic.TryGetValue((v1, v2), out int er32);
            if (b)
            {
                dirEdge = true;
                return er32;
            }

            b = edgesDic.TryGetValue((v2, v1), out er32);
            if (b)
            {
                dirEdge = false;
                return er32;
            }
            throw new Exception("Unreachable");
        }

        public FemMesh ConvertToFemMesh(Material mat, bool t6)
        {
            var res = new FemMesh();

            if (t6)
            {
                // Quadratic triangles already carry their mid-side nodes; they are reordered into
                // the Tria6 corner and mid-side sequence.
                if (Triangles.Length > 0 && Triangles[0] is QuadraticTriangle)
                {
                    int count = Vertices.Length;
                    res.Vertices = new Point3D[Vertices.Length];
                    for (int i = 0; i < count; i++)
                    {
                        Point3D tmp = Vertices[i];
                        res.Vertices[i] = new Fem.Node(tmp.X, tmp.Y, tmp.Z);
                    }

                    count = Triangles.Length;
                    res.Elements = new Fem.Element[count];
                    for (int i = 0; i < count; i++)
                    {
                        QuadraticTriangle qt = (QuadraticTriangle)Triangles[i];
                        res.Elements[i] = new Fem.Tria6(qt.V1, qt.V6, qt.V3, qt.V5, qt.V2, qt.V4, mat);
                    }
                }
                else
                {
                    // Linear triangles get one new mid-side node per unique edge. For a single
                    // triangle: 3 corners plus 3 edges gives 6 nodes, with midpoints at indices 3,
                    // 4 and 5.
                    int edgeCount = Utility.GetEdgesWithoutDuplicates(Triangles, Vertices.Length, out LinkedList<SharedEdge>[] edges);

                    res.Vertices = new Point3D[Vertices.Length + edgeCount];
                    for (int i = 0; i < Vertices.Length; i++)
                    {
                        Point3D tmp = Vertices[i];
                        res.Vertices[i] = new Fem.Node(tmp.X, tmp.Y, tmp.Z);
                    }

                    // From here edgeCount is the next free node index, starting after the corner
                    // nodes.
                    edgeCount = Vertices.Length;
                    // edgeVertices[i] runs parallel to edges[i]: the n-th mid node matches the
                    // n-th shared edge stored under vertex i.
                    LinkedList<int>[] edgeVertices = new LinkedList<int>[edges.Length];
                    for (int i = 0; i < edges.Length; i++)
                        edgeVertices[i] = new LinkedList<int>();

                    for (int i = 0; i < edges.Length; i++)
                    {
                        LinkedListNode<SharedEdge> eNode = edges[i].First;
                        if (eNode != null)
                        {
                            do
                            {
                                Segment3D temp = new Segment3D(Vertices[i], Vertices[eNode.Value.V2]);
                                Point3D mid = temp.MidPoint;
                                res.Vertices[edgeCount] = new Fem.Node(mid.X, mid.Y, mid.Z);
                                edgeVertices[i].AddLast(edgeCount);
                                edgeCount++;

                                eNode = eNode.Next;
                            }
                            while (eNode != null);
                        }
                    }

                    res.Elements = new Fem.Element[Triangles.Length];

                    for (int i = 0; i < Triangles.Length; i++)
                    {
                        IndexTriangle tri = Triangles[i];
                        int a = findNode(tri.V1, tri.V2, edges, edgeVertices);
                        int b = findNode(tri.V2, tri.V3, edges, edgeVertices);
                        int c = findNode(tri.V3, tri.V1, edges, edgeVertices);
                        // Tria6 nodes alternate corner and mid-side: V1, mid(V1,V2), V2,
                        // mid(V2,V3), V3, mid(V3,V1).
                        res.Elements[i] = new Fem.Tria6(tri.V1, a, tri.V2, b, tri.V3, c, mat);
                    }
                }
            }
            else
            {
                int count = Vertices.Length;
                res.Vertices = new Point3D[Vertices.Length];
                for (int i = 0; i < count; i++)
                {
                    Point3D tmp = Vertices[i];
                    res.Vertices[i] = new Fem.Node(tmp.X, tmp.Y, tmp.Z);
                }

                count = Triangles.Length;
                res.Elements = new Fem.Element[count];
                for (int i = 0; i < count; i++)
                {
                    IndexTriangle qt = Triangles[i];
                    res.Elements[i] = new Fem.Tria3(qt.V1, qt.V2, qt.V3, mat);
                }
            }

            return res;
        }

        private int findNode(int v1, int v2, LinkedList<SharedEdge>[] edges, LinkedList<int>[] edgesMid)
        {
            // Edges are stored under their lower vertex index, so the pair is ordered first.
            if (v2 < v1)
            {
                int tmp = v1;
                v1 = v2;
                v2 = tmp;
            }

            // Walks the edge list and its parallel mid-node list together; returns -1 when the
            // pair is not an edge.
            LinkedListNode<SharedEdge> edgeNode = edges[v1].First;
            LinkedListNode<int> midNode = edgesMid[v1].First;

            do
            {
                if (edgeNode.Value.V2 == v2)
                    return midNode.Value;

                edgeNode = edgeNode.Next;
                midNode = midNode.Next;
            }
            while (edgeNode != null);

            return -1; // not found
        }

        #endregion

        #region BBox
        /// <summary>
        /// Gets the tight bounding box of this mesh.
        /// </summary>
        public void GetTightBBox(out Point3D boxMin, out Point3D boxMax)
        {
            // Passing null computes the box from the vertices with no transformation.
            ComputeBoundingBox(null, out boxMin, out boxMax);
        }
        #endregion

        /// <summary>
        /// Generates a representation of a cylinder as a mesh.
        /// </summary>
        /// <param name="radius">Radius of the base circle.</param>
        /// <param name="height">Height of the cylinder.</param>
        /// <param name="slices">Number of slices used for the facets.</param>
        public static Mesh CreateCylinder(double radius, double height, int slices)
        {
            return CreateCone<Mesh>(radius, radius, height, slices);
        }

        /// <summary>
        /// Generates a representation of a cylinder as a mesh.
        /// </summary>
        /// <typeparam name="T">The type that represents the Mesh.</typeparam>
        /// <param name="radius">Radius of the base circle.</param>
        /// <param name="height">Height of the cylinder.</param>
        /// <param name="slices">Number of slices used for the facets.</param>
        public static T CreateCylinder<T>(double radius, double height, int slices) where T : Mesh, new()
        {
            return CreateCone<T>(radius, radius, height, slices);
        }

        /// <summary>
        /// Generates a representation of a cylinder as a mesh.
        /// </summary>
        /// <param name="radius">Radius of the base circle.</param>
        /// <param name="height">Height of the cylinder.</param>
        /// <param name="slices">Number of slices used for the facets.</param>
        /// <param name="meshNature">Type of mesh.</param>
        public static Mesh CreateCylinder(double radius, double height, int slices, natureType meshNature)
        {
            return CreateCone<Mesh>(radius, radius, height, slices, meshNature, edgeStyleType.Generated);
        }

        /// <summary>
        /// Generates a representation of a cylinder as a mesh.
        /// </summary>
        /// <typeparam name="T">The type that represents the Mesh.</typeparam>
        /// <param name="radius">Radius of the base circle.</param>
        /// <param name="height">Height of the cylinder.</param>
        /// <param name="slices">Number of slices used for the facets.</param>
        /// <param name="meshNature">Type of mesh.</param>
        public static T CreateCylinder<T>(double radius, double height, int slices, natureType meshNature) where T : Mesh, new()
        {
            return CreateCone<T>(radius, radius, height, slices, meshNature, edgeStyleType.Generated);
        }

        /// <summary>
        /// Generates a representation of a cylinder as a mesh.
        /// </summary>
        /// <param name="radius">Radius of the base circle.</param>
        /// <param name="height">Height of the cylinder.</param>
        /// <param name="slices">Number of slices used for the facets.</param>
        /// <param name="meshNature">Type of mesh.</param>
        /// <param name="edgeStyle">Defines if edges are automatically generated by the internod angle.</param>
        public static Mesh CreateCylinder(double radius, double height, int slices, natureType meshNature, edgeStyleType edgeStyle)
        {
            return CreateCone<Mesh>(radius, radius, height, slices, meshNature, edgeStyle);
        }
    }
}
