// Stand-in: Entity Framework 6 provider for PostgreSQL over Npgsql.
// The provider manifest: the store types of NpgsqlProviderManifest.xml (SQL Server names and PostgreSQL names) and
// their mapping to and from EDM types. Code First gets PostgreSQL names back from GetStoreType.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Xml;

namespace Npgsql
{
    public sealed class NpgsqlProviderManifest : DbXmlEnabledProviderManifest
    {
        private readonly Dictionary<string, PrimitiveType> _storeTypes;

        public NpgsqlProviderManifest(string manifestToken)
            : base(XmlReader.Create(typeof(NpgsqlProviderManifest).Assembly.GetManifestResourceStream("Npgsql.NpgsqlProviderManifest.xml")))
        {
            Token = manifestToken;
            _storeTypes = GetStoreTypes().ToDictionary(t => t.Name, StringComparer.OrdinalIgnoreCase);
        }

        public string Token { get; }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var store = (PrimitiveType)storeType.EdmType;
            var edm = PrimitiveType.GetEdmPrimitiveType(store.PrimitiveTypeKind);
            var maxLength = IntFacet(storeType, "MaxLength");
            var fixedLength = BoolFacet(storeType, "FixedLength") ?? false;
            switch (store.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                    var unicode = BoolFacet(storeType, "Unicode") ?? true;
                    return maxLength.HasValue
                        ? TypeUsage.CreateStringTypeUsage(edm, unicode, fixedLength, maxLength.Value)
                        : TypeUsage.CreateStringTypeUsage(edm, unicode, fixedLength);
                case PrimitiveTypeKind.Binary:
                    return maxLength.HasValue
                        ? TypeUsage.CreateBinaryTypeUsage(edm, fixedLength, maxLength.Value)
                        : TypeUsage.CreateBinaryTypeUsage(edm, fixedLength);
                case PrimitiveTypeKind.Decimal:
                    var precision = IntFacet(storeType, "Precision");
                    var scale = IntFacet(storeType, "Scale");
                    return precision.HasValue && scale.HasValue
                        ? TypeUsage.CreateDecimalTypeUsage(edm, (byte)precision.Value, (byte)scale.Value)
                        : TypeUsage.CreateDecimalTypeUsage(edm);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            var maxLength = IntFacet(edmType, "MaxLength");
            var fixedLength = BoolFacet(edmType, "FixedLength") ?? false;
            switch (kind)
            {
                case PrimitiveTypeKind.String:
                    var str = _storeTypes[fixedLength ? "bpchar" : maxLength.HasValue ? "varchar" : "text"];
                    return maxLength.HasValue
                        ? TypeUsage.CreateStringTypeUsage(str, true, fixedLength, maxLength.Value)
                        : TypeUsage.CreateStringTypeUsage(str, true, fixedLength);
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(_storeTypes["bytea"], false);
                case PrimitiveTypeKind.Decimal:
                    var precision = IntFacet(edmType, "Precision");
                    var scale = IntFacet(edmType, "Scale");
                    return precision.HasValue && scale.HasValue
                        ? TypeUsage.CreateDecimalTypeUsage(_storeTypes["numeric"], (byte)precision.Value, (byte)scale.Value)
                        : TypeUsage.CreateDecimalTypeUsage(_storeTypes["numeric"]);
                case PrimitiveTypeKind.Boolean: return TypeUsage.CreateDefaultTypeUsage(_storeTypes["bool"]);
                case PrimitiveTypeKind.Byte: return TypeUsage.CreateDefaultTypeUsage(_storeTypes["tinyint"]);
                case PrimitiveTypeKind.Int16: return TypeUsage.CreateDefaultTypeUsage(_storeTypes["int2"]);
                case PrimitiveTypeKind.Int32: return TypeUsage.CreateDefaultTypeUsage(_storeTypes["int4"]);
                case PrimitiveTypeKind.Int64: return TypeUsage.CreateDefaultTypeUsage(_storeTypes["int8"]);
                case PrimitiveTypeKind.Double: return TypeUsage.CreateDefaultTypeUsage(_storeTypes["float8"]);
                case PrimitiveTypeKind.Single: return TypeUsage.CreateDefaultTypeUsage(_storeTypes["float4"]);
                case PrimitiveTypeKind.Guid: return TypeUsage.CreateDefaultTypeUsage(_storeTypes["uuid"]);
                case PrimitiveTypeKind.DateTime: return TypeUsage.CreateDefaultTypeUsage(_storeTypes["timestamp"]);
                case PrimitiveTypeKind.DateTimeOffset: return TypeUsage.CreateDefaultTypeUsage(_storeTypes["timestamptz"]);
                case PrimitiveTypeKind.Time: return TypeUsage.CreateDefaultTypeUsage(_storeTypes["time"]);
                default: throw new NotSupportedException("No PostgreSQL store type for " + kind);
            }
        }

        // Store schema definitions serve designer tools only.
        protected override XmlReader GetDbInformation(string informationType)
        {
            // This stub throws for every information type, including the store schema definition
            // and mapping. The library's manifest returns those as XML readers, so designer or
            // schema-reading tools fail here where they work with the library.
            throw new ProviderIncompatibleException("The PostgreSQL provider stand-in has no " + informationType);
        }

        public override bool SupportsInExpression() => true;

        private static int? IntFacet(TypeUsage type, string name)
        {
            return type.Facets.TryGetValue(name, false, out var facet) && !facet.IsUnbounded && facet.Value != null
                ? Convert.ToInt32(facet.Value) : (int?)null;
        }

        private static bool? BoolFacet(TypeUsage type, string name)
        {
            return type.Facets.TryGetValue(name, false, out var facet) && facet.Value != null ? (bool)facet.Value : (bool?)null;
        }
    }
}
