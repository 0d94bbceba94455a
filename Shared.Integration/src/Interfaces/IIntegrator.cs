/*
 * Generic contract for reading and writing items of type T: get by id, also asynchronously, find
 * by example or arguments, list, and insert, update or delete returning an IOperationResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.Integration.Interfaces
{
    /// <typeparam name="T"></typeparam>
    public interface IIntegrator<T>
    {
        T Get(string id);
        Task<T> GetAsync(string id);
        T Find(T item);
        T Find(params string[] args);
        IEnumerable<T> List(params string[] args);
        IOperationResult Insert(T item);
        IOperationResult Update(T item);
        IOperationResult Delete(T item);
    }
}
