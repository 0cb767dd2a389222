// Stand-in for SQL Server (SQLite underneath): the provider manifest. It is SQLite's own (types,
// facets, functions), plus the SQL Server store types that the configurations name and SQLite's
// manifest lacks: date (a datetime), text (a varchar without length) and varbinary (a blob).
using System;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SqlServerStandIn
{
    internal sealed class SqlServerProviderManifest : DbXmlEnabledProviderManifest
    {
        private readonly DbProviderManifest _sqlite;

        public SqlServerProviderManifest(DbProviderManifest sqlite)
            : base(Manifest())
        {
            _sqlite = sqlite;
        }

        private static XmlReader Manifest()
        {
            var assembly = typeof(System.Data.SQLite.EF6.SQLiteProviderFactory).Assembly;
            string name = assembly.GetManifestResourceNames().Single(n => n.EndsWith("ProviderManifest.xml"));
            XDocument manifest;
            using (var stream = assembly.GetManifestResourceStream(name))
                manifest = XDocument.Load(stream);
            XNamespace ns = manifest.Root.Name.Namespace;
            var types = manifest.Root.Element(ns + "Types");
            foreach (var alias in new[] { new[] { "date", "datetime" }, new[] { "text", "varchar" }, new[] { "varbinary", "blob" } })
            {
                var copy = new XElement(types.Elements(ns + "Type").Single(t => (string)t.Attribute("Name") == alias[1]));
                copy.SetAttributeValue("Name", alias[0]);
                types.Add(copy);
            }
            return XmlReader.Create(new StringReader(manifest.ToString()));
        }

        /// <summary>
        /// Every information type throws here, whereas the SQL Server provider manifest of Entity
        /// Framework returns the store schema definition and mapping readers for the information
        /// types it knows.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType)
        {
            throw new NotSupportedException(informationType);
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var kind = ((PrimitiveType)storeType.EdmType).PrimitiveTypeKind;
            var edm = PrimitiveType.GetEdmPrimitiveType(kind);
            Facet facet;
            switch (kind)
            {
                case PrimitiveTypeKind.String:
                    bool unicode = storeType.Facets.TryGetValue("Unicode", false, out facet) && (bool)facet.Value;
                    bool fixedLength = storeType.Facets.TryGetValue("FixedLength", false, out facet) && (bool)facet.Value;
                    return storeType.Facets.TryGetValue("MaxLength", false, out facet) && !facet.IsUnbounded && facet.Value != null
                        ? TypeUsage.CreateStringTypeUsage(edm, unicode, fixedLength, (int)facet.Value)
                        : TypeUsage.CreateStringTypeUsage(edm, unicode, fixedLength);
                // A binary store type loses its length here and is never fixed-length, unlike the
                // SQL Server manifest, which keeps MaxLength and marks binary, as against
                // varbinary, as fixed-length.
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case PrimitiveTypeKind.Decimal:
                    Facet scale;
                    return storeType.Facets.TryGetValue("Precision", false, out facet) && storeType.Facets.TryGetValue("Scale", false, out scale)
                        && facet.Value != null && scale.Value != null
                        ? TypeUsage.CreateDecimalTypeUsage(edm, (byte)facet.Value, (byte)scale.Value)
                        : TypeUsage.CreateDecimalTypeUsage(edm);
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(edm, null);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            // SQLite's choice of store type, taken by name from this manifest's types.
            var sqlite = _sqlite.GetStoreType(edmType);
            var store = GetStoreTypes().Single(t => t.Name == sqlite.EdmType.Name);
            Facet facet;
            switch (store.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                    bool unicode = sqlite.Facets.TryGetValue("Unicode", false, out facet) && (bool)facet.Value;
                    bool fixedLength = sqlite.Facets.TryGetValue("FixedLength", false, out facet) && (bool)facet.Value;
                    return sqlite.Facets.TryGetValue("MaxLength", false, out facet) && !facet.IsUnbounded && facet.Value != null
                        ? TypeUsage.CreateStringTypeUsage(store, unicode, fixedLength, (int)facet.Value)
                        : TypeUsage.CreateStringTypeUsage(store, unicode, fixedLength);
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(store, false);
                case PrimitiveTypeKind.Decimal:
                    Facet scale;
                    return sqlite.Facets.TryGetValue("Precision", false, out facet) && sqlite.Facets.TryGetValue("Scale", false, out scale)
                        && facet.Value != null && scale.Value != null
                        ? TypeUsage.CreateDecimalTypeUsage(store, (byte)facet.Value, (byte)scale.Value)
                        : TypeUsage.CreateDecimalTypeUsage(store);
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(store, null);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(store);
            }
        }

        public DbProviderManifest SQLite
        {
            get { return _sqlite; }
        }
    }
}
