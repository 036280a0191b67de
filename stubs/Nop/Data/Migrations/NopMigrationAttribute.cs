// Stand-in for the shop host: the attributes on a plug-in's migrations.
using System;
using System.Globalization;
using FluentMigrator;

namespace Nop.Data.Migrations
{
    /// <summary> A migration whose version is the ticks of its date </summary>
    public class NopMigrationAttribute : MigrationAttribute
    {
        public NopMigrationAttribute(string dateTime, string description)
            : base(DateTime.ParseExact(dateTime, "yyyy/MM/dd HH:mm:ss:fffffff", CultureInfo.InvariantCulture).Ticks, description)
        {
        }
    }

    /// <summary> A migration that is not applied again when the plug-in is updated </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SkipMigrationOnUpdateAttribute : Attribute
    {
    }
}
