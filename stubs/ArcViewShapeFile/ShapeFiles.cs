// Stand-in for ArcViewShapeFileDLL.ShapeFiles (a shapefile reading library, not served here).
// Only the members frmSighting.validatesightings calls: OpenShape, RecordCount, Vertices of the
// current record (indexed from 1, each with X_Cord and Y_Cord), MoveNext, and the two enum values
// it passes. The shapes are read through NetTopologySuite.IO.Esri.Shapefile; a record's vertices
// are all the coordinates of its geometry in file order (a polygon ring ends on its first point).
using System;
using NetTopologySuite.Geometries;

namespace ArcViewShapeFileDLL
{
    public class ShapeFiles
    {
        public enum eNew { Normal }
        public enum eShapeType { eAllShapes }

        private Geometry[] records = new Geometry[0];
        private int current;

        public void OpenShape(string path, eNew mode, eShapeType shapeType)
        {
            records = NetTopologySuite.IO.Esri.Shapefile.ReadAllGeometries(path, null);
            current = 0;
            Vertices = new VertexList(current < records.Length ? records[current] : null);
        }

        public int RecordCount { get { return records.Length; } }

        public VertexList Vertices { get; private set; } = new VertexList(null);

        public void MoveNext()
        {
            if (current < records.Length) current++;
            Vertices = new VertexList(current < records.Length ? records[current] : null);
        }

        public class VertexList
        {
            private readonly Coordinate[] coordinates;

            internal VertexList(Geometry geometry)
            {
                coordinates = geometry == null ? new Coordinate[0] : geometry.Coordinates;
            }

            public int Count { get { return coordinates.Length; } }

            /// <summary>The vertex at a 1-based position.</summary>
            public Vertex this[int index]
            {
                get
                {
                    if (index < 1 || index > coordinates.Length)
                        throw new ArgumentOutOfRangeException(nameof(index));
                    return new Vertex(coordinates[index - 1].X, coordinates[index - 1].Y);
                }
            }
        }

        public class Vertex
        {
            internal Vertex(double x, double y) { X_Cord = x; Y_Cord = y; }
            public double X_Cord { get; }
            public double Y_Cord { get; }
        }
    }
}
