/*
 * Defines the plugin's own Entity Framework context, whose model is built from the product,
 * category and manufacturer out-of-stock maps and exposed through the platform's IDbContext
 * contract. Install drops the three tables, recreates them from the script the model generates,
 * then runs the add-resources SQL file. Uninstall drops the tables and runs the delete-resources
 * file. UpdateInstallationScript refreshes locale resources and, for one version number, also
 * applies an amendment script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelveVo.Plugin.Misc.OutOfStockLast.Domain;
using Microsoft.EntityFrameworkCore;
using Nop.Core;
using Nop.Core.Infrastructure;
using Nop.Data;
using Nop.Data.Extensions;
using Nop.Data.Mapping;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Data
{
    public class OutOfStockLastObjectContext : DbContext, IDbContext
    {
        #region Ctor
        public OutOfStockLastObjectContext(DbContextOptions<OutOfStockLastObjectContext> options) : base (options)
        { }

        #endregion

        #region Methods

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Each listed type is created by reflection below, so it must have a public
            // parameterless constructor and implement IMappingConfiguration, or the cast throws; a
            // map left out of this list leaves its table out of GenerateCreateScript.
            var typeConfigurations = new List<Type>()
            {
                typeof(OutOfStockProductMap),
                typeof(OutOfStockCategoryMap),
                typeof(OutOfStockManufacturerMap),
            };

            foreach (var typeConfiguration in typeConfigurations)
            {
                var configuration = (IMappingConfiguration)Activator.CreateInstance(typeConfiguration);
                configuration.ApplyConfiguration(modelBuilder);
            }

            base.OnModelCreating(modelBuilder);
        }
                
        /// <summary>
        /// Hides DbContext.Set behind a BaseEntity constraint so the signature matches IDbContext.
        /// </summary>
        public new virtual DbSet<TEntity> Set<TEntity>() where TEntity : BaseEntity
        {
            return base.Set<TEntity>();
        }

        public virtual string GenerateCreateScript()
        {
            // Produces the CREATE script for the model built in OnModelCreating, so it covers
            // exactly the mapped tables.
            return Database.GenerateCreateScript();
        }

        public virtual IQueryable<TQuery> QueryFromSql<TQuery>(string sql, params object[] parameters) where TQuery : class
        {
            throw new NotImplementedException();
        }

        public virtual IQueryable<TEntity> EntityFromSql<TEntity>(string sql, params object[] parameters) where TEntity : BaseEntity
        {
            throw new System.NotImplementedException();
        }

        public virtual int ExecuteSqlCommand(RawSqlString sql, bool doNotEnsureTransaction = false,
            int? timeout = null, params object[] parameters)
        {
            // The old timeout is saved and put back after the command, so a per-call timeout does
            // not carry over to later commands on this context; a null timeout falls back to the
            // provider default.
            var previousTimeout = Database.GetCommandTimeout();
            Database.SetCommandTimeout(timeout);
            // Unless the caller opts out, the command runs in its own transaction, which is
            // committed only after the command returns; if an exception is thrown first, disposing
            // the uncommitted transaction rolls it back.
            using (var transaction = doNotEnsureTransaction ? null : Database.BeginTransaction())
            {
                var result = Database.ExecuteSqlCommand(sql, parameters);
                transaction?.Commit();
                Database.SetCommandTimeout(previousTimeout);
                return result;
            }
        }

        public virtual void Detach<TEntity>(TEntity entity) where TEntity : BaseEntity
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Install uninstall

        public void Install()
        {
            // Dropping first lets Install run against a database that already holds the tables
            // without the create script failing.
            Uninstall();
            this.ExecuteSqlScript(GenerateCreateScript());
            AddScripts();
        }

        public void Uninstall()
        {
            // Each table is dropped only if it exists as a user table, so Uninstall succeeds when
            // none or only some are present; a newly mapped table also needs a drop here.
            var dataProvider = "SET ANSI_NULLS ON \nSET QUOTED_IDENTIFIER ON \nIF EXISTS (SELECT * FROM dbo.sysobjects  where id = object_id(N'[dbo].[OutOfStockProduct]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) \nDROP TABLE [dbo].[OutOfStockProduct]\n\nSET ANSI_NULLS ON \nSET QUOTED_IDENTIFIER ON \nIF EXISTS (SELECT * FROM dbo.sysobjects  where id = object_id(N'[dbo].[OutOfStockCategory]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) \nDROP TABLE [dbo].[OutOfStockCategory]\n\nSET ANSI_NULLS ON \nSET QUOTED_IDENTIFIER ON \nIF EXISTS (SELECT * FROM dbo.sysobjects  where id = object_id(N'[dbo].[OutOfStockManufacturer]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) \nDROP TABLE [dbo].[OutOfStockManufacturer]";
            Database.ExecuteSqlCommand(dataProvider);
            DeleteScripts();
        }

        private void AddScripts()
        {
            var fileProvider = EngineContext.Current.Resolve<INopFileProvider>();
            this.ExecuteSqlScriptFromFile(fileProvider.MapPath("~/Plugins/MelveVo.OutOfStockLast/Scripts/AddExtraLocalizaionResources.sql"));
        }

        private void DeleteScripts()
        {
            var fileProvider = EngineContext.Current.Resolve<INopFileProvider>();
            this.ExecuteSqlScriptFromFile(fileProvider.MapPath("~/Plugins/MelveVo.OutOfStockLast/Scripts/DeleteLocalizaionResources.sql"));
        }

        public void UpdateInstallationScript(int version)
        {
            var patch = new Logger.InstallLocaleResources("~/Plugins/MelveVo.OutOfStockLast/Locales", false);
            patch.Update();

            var fileProvider = EngineContext.Current.Resolve<INopFileProvider>();
            // The amendment script and the resource re-add run only when version equals 101; any
            // other value only refreshes locale resources.
            if (version == 101)
            {
                this.ExecuteSqlScriptFromFile(fileProvider.MapPath("~/Plugins/MelveVo.OutOfStockLast/Scripts/AmendOutOfStockLastCreateTable.sql"));
                AddScripts();
            }
        }

        #endregion
    }
}
