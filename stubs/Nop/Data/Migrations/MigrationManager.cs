// Stand-in for the shop host: the migration manager. It builds each migration through DI and keeps
// the expressions it collects; it does not run them on a database.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FluentMigrator;
using FluentMigrator.Builders.Create;
using FluentMigrator.Builders.Create.Table;
using FluentMigrator.Expressions;
using FluentMigrator.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using Nop.Core;
using Nop.Data.Mapping;
using Nop.Data.Mapping.Builders;

namespace Nop.Data.Migrations
{
    /// <summary> Migration manager </summary>
    public interface IMigrationManager
    {
        /// <summary> The expressions collected so far </summary>
        List<IMigrationExpression> Expressions { get; }

        void ApplyUpMigrations(Assembly assembly);

        void ApplyDownMigrations(Assembly assembly);

        void BuildTable<TEntity>(ICreateExpressionRoot create) where TEntity : BaseEntity;
    }

    /// <summary> Collects the expressions of an assembly's migrations </summary>
    public class MigrationManager : IMigrationManager
    {
        private readonly IServiceProvider _serviceProvider;

        public MigrationManager(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public List<IMigrationExpression> Expressions { get; } = new();

        public void ApplyUpMigrations(Assembly assembly)
        {
            foreach (var migration in GetMigrations(assembly))
                Collect(context => migration.GetUpExpressions(context));
        }

        public void ApplyDownMigrations(Assembly assembly)
        {
            foreach (var migration in GetMigrations(assembly).Reverse())
                Collect(context => migration.GetDownExpressions(context));
        }

        /// <summary> A table named by the plug-in's INameCompatibility, with Id as identity key,
        /// the columns the entity's builder maps and a column for each other property </summary>
        public void BuildTable<TEntity>(ICreateExpressionRoot create) where TEntity : BaseEntity
        {
            var type = typeof(TEntity);
            var types = type.Assembly.GetTypes().Where(t => !t.IsAbstract).ToList();
            var tableName = types.Where(t => typeof(INameCompatibility).IsAssignableFrom(t))
                .Select(t => ((INameCompatibility)Activator.CreateInstance(t)).TableNames)
                .Where(names => names.ContainsKey(type))
                .Select(names => names[type])
                .FirstOrDefault() ?? type.Name;

            var table = (CreateTableExpressionBuilder)create.Table(tableName);
            table.WithColumn(nameof(BaseEntity.Id)).AsInt32().PrimaryKey().Identity();

            var builderType = types.FirstOrDefault(t => typeof(NopEntityBuilder<TEntity>).IsAssignableFrom(t));
            if (builderType != null)
                ((NopEntityBuilder<TEntity>)Activator.CreateInstance(builderType)).MapEntity(table);

            // the plug-in's entities hold int and bool properties only
            foreach (var property in type.GetProperties().Where(p => table.Expression.Columns.All(c => c.Name != p.Name)))
            {
                var column = table.WithColumn(property.Name);
                if (property.PropertyType == typeof(bool))
                    column.AsBoolean();
                else
                    column.AsInt32();
            }
        }

        private IEnumerable<IMigration> GetMigrations(Assembly assembly)
        {
            return assembly.GetTypes()
                .Where(t => typeof(IMigration).IsAssignableFrom(t) && !t.IsAbstract)
                .OrderBy(t => t.GetCustomAttribute<MigrationAttribute>()?.Version)
                .Select(t => (IMigration)ActivatorUtilities.CreateInstance(_serviceProvider, t))
                .ToList();
        }

        private void Collect(Action<IMigrationContext> getExpressions)
        {
            var context = new MigrationContext(null, _serviceProvider, null);
            getExpressions(context);
            Expressions.AddRange(context.Expressions);
        }
    }
}
