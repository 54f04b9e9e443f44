// Stand-in for NetTopologySuite.IO.ShapefileDataWriter and its dBase header (from the shapefile
// package of NetTopologySuite, which is not served here). Only what ShapeFileExporter calls: the
// constructor (file name without extension, geometry factory), GetHeader, Header and Write. It hands
// on to NetTopologySuite.IO.Esri.Shapefile, which writes the .shp, .shx and .dbf; the .dbf columns
// are the attributes of the feature given to GetHeader (text columns hold up to 254 characters).
// The type names do not occur in the NetTopologySuite assemblies the program references.
using System;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf.Fields;

namespace NetTopologySuite.IO
{
    public class DbaseFileHeader
    {
        internal readonly List<KeyValuePair<string, Type>> Fields = new List<KeyValuePair<string, Type>>();
        /// <summary>The record count the header was made for; the writer counts what it writes.</summary>
        public int NumRecords { get; internal set; }
    }

    public class ShapefileDataWriter
    {
        private readonly string fileName;

        public ShapefileDataWriter(string fileName, GeometryFactory geometryFactory)
        {
            this.fileName = fileName;
        }

        public DbaseFileHeader Header { get; set; }

        /// <summary>A header with one column per attribute of the feature, typed by its value.</summary>
        public static DbaseFileHeader GetHeader(IFeature feature, int count)
        {
            var header = new DbaseFileHeader { NumRecords = count };
            foreach (string name in feature.Attributes.GetNames())
            {
                object value = feature.Attributes[name];
                Type type = value == null || value is DBNull ? typeof(string) : value.GetType();
                header.Fields.Add(new KeyValuePair<string, Type>(name, type));
            }
            return header;
        }

        public void Write(IEnumerable<IFeature> features)
        {
            if (Header == null)
                throw new InvalidOperationException("Header must be set before Write.");
            List<IFeature> list = features.ToList();
            if (list.Count == 0)
                throw new ArgumentException("There are no features to write.", nameof(features));
            DbfField[] fields = Header.Fields
                .Select(f => f.Value == typeof(string) ? new DbfCharacterField(f.Key, 254) : DbfField.Create(f.Key, f.Value))
                .ToArray();
            var options = new NetTopologySuite.IO.Esri.Shapefiles.Writers.ShapefileWriterOptions(Shapefile.GetShapeType(list[0].Geometry), fields);
            using (var writer = Shapefile.OpenWrite(fileName + ".shp", options))
            {
                writer.Write(list);
            }
        }
    }
}
