// Stand-in for the shop host: the entity repository, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nop.Core.Data
{
    /// <summary> Entity repository </summary>
    public interface IRepository<TEntity> where TEntity : BaseEntity
    {
        IQueryable<TEntity> Table { get; }

        TEntity GetById(object id);

        void Insert(TEntity entity);

        void Update(TEntity entity);

        void Delete(TEntity entity);
    }

    /// <summary> In-memory repository; Insert assigns the next identifier </summary>
    public class EntityRepository<TEntity> : IRepository<TEntity> where TEntity : BaseEntity
    {
        private readonly List<TEntity> _entities = new();
        private int _lastId;

        public IQueryable<TEntity> Table => _entities.AsQueryable();

        public TEntity GetById(object id)
        {
            return _entities.FirstOrDefault(entity => entity.Id == Convert.ToInt32(id));
        }

        public void Insert(TEntity entity)
        {
            // Identifiers come from a per-instance counter starting at 1 in this stub, not from a
            // database identity column.
            entity.Id = ++_lastId;
            _entities.Add(entity);
        }

        public void Update(TEntity entity)
        {
            _entities[_entities.FindIndex(stored => stored.Id == entity.Id)] = entity;
        }

        public void Delete(TEntity entity)
        {
            _entities.RemoveAll(stored => stored.Id == entity.Id);
        }
    }
}
