/*
 * Gives each entity type filtered reads plus add, update and delete against the one context
 * EFContextFactory holds in the call context; the context is taken once, when the DAL object is
 * built.
 */
using Device_Admin.IDAL.Core;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Device_Admin.DAL.Core
{
    /// <summary>
    /// Stages changes on the current context; nothing is written until DbSession.SaveChanges.
    /// </summary>
    public class BaseDAL<T> : IBaseDAL<T> where T : class
    {
        private DbContext db = EFContextFactory.GetCurrentDbContext();

        public IEnumerable<T> LoadEntities(Func<T, bool> whereLambda)
        {
            // Because whereLambda is a Func, this binds to Enumerable.Where, so the whole table is
            // read and then filtered in memory, lazily, when the caller enumerates.
            return db.Set<T>().Where(whereLambda);
        }

        public void AddEntities(T entity)
        {
            db.Set<T>().Add(entity);
        }

        public void UpdateEntities(T entity)
        {
            db.Entry(entity).State = EntityState.Modified;
        }

        public void DeleteEntities(T entity)
        {
            db.Entry(entity).State = EntityState.Deleted;
        }
    }
}
