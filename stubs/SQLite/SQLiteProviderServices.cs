// Adapter, not a stand-in: makes System.Data.SQLite.EF6 1.0.115.5 (Entity Framework's SQLite provider)
// run on System.Data.SQLite 2.0.4, the only pair served here that runs on Debian's libsqlite3.
// It wraps the EF6 package's own provider services and mends the two places where they do not meet:
// the provider manifest, whose constructor calls a ParseConnectionString that 2.0.4 no longer has,
// and inserts, whose SQL calls last_rows_affected(), a function of the vendor's native interop only.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace NDV
{
    public sealed class SQLiteProviderServices : DbProviderServices
    {
        public static readonly SQLiteProviderServices Instance = new SQLiteProviderServices();

        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
        static readonly Assembly provider = typeof(SQLiteProviderFactory).Assembly;
        static readonly DbProviderServices inner = (DbProviderServices)provider.GetType("System.Data.SQLite.EF6.SQLiteProviderServices").GetField("Instance", Hidden).GetValue(null);
        static readonly System.Type manifestType = provider.GetType("System.Data.SQLite.EF6.SQLiteProviderManifest");

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            DbCommandDefinition definition = inner.CreateCommandDefinition(providerManifest, commandTree);
            return commandTree is DbModificationCommandTree ? new ModificationCommandDefinition(definition) : definition;
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return inner.GetProviderManifestToken(connection);
        }

        /// <summary>Builds SQLiteProviderManifest as its constructor would, with 2.0.4's ParseConnectionString.</summary>
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            object manifest = FormatterServices.GetUninitializedObject(manifestType);
            typeof(DbXmlEnabledProviderManifest).GetConstructor(Hidden, null, new[] { typeof(XmlReader) }, null)
                .Invoke(manifest, new[] { manifestType.GetMethod("GetProviderManifest", Hidden).Invoke(null, null) });
            string options = (string)manifestType.GetMethod("GetProviderManifestToken", Hidden).Invoke(null, new object[] { manifestToken });
            manifestType.GetMethod("SetFromOptions", Hidden).Invoke(manifest, new object[] { SQLiteConnection.ParseConnectionString(null, options, false, true, false) });
            return (DbProviderManifest)manifest;
        }

        sealed class ModificationCommandDefinition : DbCommandDefinition
        {
            readonly DbCommandDefinition definition;
            public ModificationCommandDefinition(DbCommandDefinition definition) { this.definition = definition; }

            public override DbCommand CreateCommand()
            {
                DbCommand command = definition.CreateCommand();
                // changes() is SQLite's built-in count of rows changed by the latest INSERT,
                // UPDATE or DELETE. It stands in for the vendor-only function, and the rest of the
                // text is passed on unchanged.
                command.CommandText = command.CommandText.Replace("last_rows_affected()", "changes()");
                return command;
            }
        }
    }
}
