/*
 * Declares the generic data-access contract that each entity DAL interface inherits: filtered
 * reads, plus add, update and delete of one entity.
 */
using System;
using System.Collections.Generic;

namespace Device_Admin.IDAL.Core
{
    /// <summary>
    /// 数据访问基接口；LoadEntities取Func，服务层传入的语句lambda不能转成表达式树
    /// </summary>
    public interface IBaseDAL<T> where T : class
    {
        IEnumerable<T> LoadEntities(Func<T, bool> whereLambda);
        void AddEntities(T entity);
        void UpdateEntities(T entity);
        void DeleteEntities(T entity);
    }
}
