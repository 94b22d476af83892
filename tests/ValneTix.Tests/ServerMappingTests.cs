/*
 * Checks that the server-mode NHibernate mappings build and that their queries compile to SQL
 * Server SQL, all without reaching a database. The configuration carries an interceptor that
 * throws Compiled as soon as NHibernate hands over finished SQL, so a query counts as good when it
 * ends in that exception and as broken when it ends in any other. The first test exports the
 * schema script, runs three hand-written queries, and then finds every NH repository by reflection
 * and calls its methods with arguments made by Arg. The second test uses Moq mocks to show that
 * disposing a unit of work with an open transaction rolls the transaction back and closes the
 * session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Moq;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Tool.hbm2ddl;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Server mode's mapping files (005), checked by NHibernate without SQL Server.
    /// </summary>
    public class ServerMappingTests
    {
        // Ends each query once NHibernate has made its SQL, before a connection is asked for.
        private class Compiled : HibernateException { public Compiled(string sql) : base(sql) { } }

        /// <summary>
        /// Set on the Configuration before BuildSessionFactory, so every session opened from that
        /// factory, including the one inside NHUnitOfWork, passes its statements through here.
        /// </summary>
        private class StopAtSql : EmptyInterceptor
        {
            /// <summary>
            /// The generated SQL text becomes the exception message, so a caught Compiled shows
            /// what NHibernate produced.
            /// </summary>
            public override SqlString OnPrepareStatement(SqlString sql) => throw new Compiled(sql.ToString());
        }

        [Fact]
        public void MappingsBuildTheSchemaAndCompileTheServerQueries()
        {
            // NHDatabase.InitializeNHibernate's settings, with no server and no keyword lookup (which would connect).
            Configuration cfg = new Configuration();
            cfg.Properties[NHibernate.Cfg.Environment.ConnectionProvider] = "NHibernate.Connection.DriverConnectionProvider";
            cfg.Properties[NHibernate.Cfg.Environment.Dialect] = "NHibernate.Dialect.MsSql2008Dialect";
            cfg.Properties[NHibernate.Cfg.Environment.ConnectionDriver] = "NHibernate.Driver.SqlClientDriver";
            cfg.Properties[NHibernate.Cfg.Environment.ConnectionString] = "Data Source=none";
            cfg.Properties[NHibernate.Cfg.Environment.UseQueryCache] = "true";
            cfg.Properties["cache.use_second_level_cache"] = "true";
            cfg.Properties["cache.provider_class"] = "NHibernate.Cache.HashtableCacheProvider";
            cfg.Properties[NHibernate.Cfg.Environment.Hbm2ddlKeyWords] = "none";
            // Loads the mapping resources embedded in the assembly that holds NHDatabase, which is
            // the assembly the repository search below also scans.
            cfg.AddAssembly(typeof(NHDatabase).Assembly);
            cfg.SetInterceptor(new StopAtSql());
            // A bad mapping makes the factory build throw, so the test fails here before any query
            // runs.
            ISessionFactory sf = cfg.BuildSessionFactory();

            StringWriter script = new StringWriter();
            // With execute false the create script only goes to the callback, line by line, and
            // nothing is sent to a database.
            new SchemaExport(cfg).Execute(line => script.WriteLine(line), false, false);
            // NHClubRepository.MergeClubs updates these columns by name.
            Assert.Contains("TeamClubID", script.ToString());
            Assert.Contains("Club2ID", script.ToString());

            // The session comes from sf, so the StopAtSql interceptor applies to every query in
            // this block.
            using (NHUnitOfWork uow = new NHUnitOfWork(sf, Guid.Empty))
            {
                // List forces the HQL to be translated, so Compiled here shows the entity is
                // mapped and can be queried.
                Assert.Throws<Compiled>(() => uow.Session.CreateQuery("from DatabaseInfo").List<DatabaseInfo>());
                Assert.Throws<Compiled>(() => uow.Session.CreateQuery("from ServerLicense").List<ServerLicense>());
                // NHODFMessageVersionRepository.GetVersionNum's query, which it runs in a transaction (so on a server).
                Assert.Throws<Compiled>(() => uow.Session.CreateCriteria<ODFMessageVersion>().Add(Restrictions.Eq("m_compCode", ""))
                    .Add(Restrictions.Eq("m_rsc", "")).Add(Restrictions.Eq("m_docType", default(ODFDocumentType))).Add(Restrictions.Eq("m_docSubtype", ""))
                    .Add(Restrictions.Eq("m_source", "")).CreateCriteria("m_tourn").Add(Restrictions.Eq("m_id", 1L)).List<ODFMessageVersion>());

                // Every other query method of the NH repositories, with stand-in arguments. MergeClubs runs
                // native SQL; GetByAuthDivStr needs IoC.
                string[] skipped = { "GetVersionNum", "MergeClubs", "GetByAuthDivStr", "ResetAll" };
                // Failures are gathered rather than asserted one at a time, so a single run names
                // every repository method that broke.
                List<string> failures = new List<string>();
                int compiled = 0;
                // Repositories are picked by name alone: an NH prefix, a Repository suffix, and
                // not abstract.
                foreach (Type repo in typeof(NHDatabase).Assembly.GetTypes().Where(t => t.Name.StartsWith("NH") && t.Name.EndsWith("Repository") && !t.IsAbstract))
                {
                    // Passing true lets a non-public parameterless constructor be used.
                    object r = Activator.CreateInstance(repo, true);
                    // DeclaredOnly limits the list to methods the repository declares itself, and
                    // GetAllUnsorted is appended to that list by name.
                    foreach (MethodInfo m in repo.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                                                 .Append(repo.GetMethod("GetAllUnsorted")).Where(m => !skipped.Contains(m.Name)))
                    {
                        // Invoke wraps whatever the method throws in TargetInvocationException,
                        // which is why both catch clauses test that type and look at
                        // InnerException.
                        try { m.Invoke(r, m.GetParameters().Select(p => Arg(p.ParameterType, uow)).ToArray()); }
                        catch (TargetInvocationException e) when (e.InnerException is Compiled) { compiled++; }
                        catch (TargetInvocationException e) { failures.Add(repo.Name + "." + m.Name + ": " + e.InnerException.Message); }
                    }
                }
                // On failure xUnit prints the list, where each entry reads Repository.Method:
                // message.
                Assert.Empty(failures);
                // Without this floor, a scan that found no methods would leave failures empty and
                // the test would pass anyway; the message reports the actual count.
                Assert.True(compiled >= 80, compiled + " queries compiled");
            }
        }

        [Fact]
        public void DisposeWithATransactionOpenRollsItBackAndClosesTheSession()
        {
            Mock<ITransaction> trans = new Mock<ITransaction>();
            Mock<ISession> session = new Mock<ISession>();
            // The session hands out the mocked transaction, so Rollback can later be verified on
            // it.
            session.Setup(s => s.BeginTransaction()).Returns(trans.Object);
            Mock<ISessionFactory> sf = new Mock<ISessionFactory>();
            sf.Setup(f => f.OpenSession()).Returns(session.Object);

            // As a using block left by an exception between BeginTransaction and EndTransaction.
            NHUnitOfWork uow = new NHUnitOfWork(sf.Object, Guid.Empty);
            // Opens a transaction and never ends it, which is the state the using-block comment
            // describes.
            uow.BeginTransaction();
            uow.Dispose();
            // Verify fails unless Rollback was called at least once during Dispose.
            trans.Verify(t => t.Rollback());
            session.Verify(s => s.Close());
        }

        /// <summary>
        /// Builds one argument for a parameter type, returning the first value that matches: the
        /// given unit of work, null for ref or out parameters, the text of Guid.Empty for strings,
        /// the current time, a fresh Guid, 1 for any other value type, and otherwise a new
        /// instance.
        /// </summary>
        private static object Arg(Type t, IUnitOfWork uow)
        {
            if (t == typeof(IUnitOfWork)) return uow;
            if (t.IsByRef) return null;
            if (t == typeof(string)) return Guid.Empty.ToString();
            if (t == typeof(DateTime)) return DateTime.Now;
            if (t == typeof(Guid)) return Guid.NewGuid();
            // A nullable type is converted to its underlying type, so int? and int both give 1 and
            // long gives 1L.
            if (t.IsValueType) return Convert.ChangeType(1, Nullable.GetUnderlyingType(t) ?? t);
            object o = Activator.CreateInstance(t, true);
            // For PersonSearchCriteria only, each writable string, int?, bool? or FTEntity-typed
            // property is filled through Arg itself, so an int? property gets 1 and an FTEntity
            // property gets a new instance.
            if (o is PersonSearchCriteria)
                foreach (PropertyInfo p in t.GetProperties().Where(p => p.CanWrite && (p.PropertyType == typeof(string) || p.PropertyType == typeof(int?)
                                                                      || p.PropertyType == typeof(bool?) || typeof(FTEntity).IsAssignableFrom(p.PropertyType))))
                    p.SetValue(o, Arg(p.PropertyType, uow));
            return o;
        }
    }
}
