using System.Collections;

namespace ralviro.CRM.Fetch
{
    /// <summary>
    /// A list of the parts of a statement, typed by T.
    /// </summary>
    public abstract class FetchCollection<T> : CollectionBase
    {
        public T this[int index]
        {
            get { return (T)List[index]; }
        }

        public int Add(T item)
        {
            return List.Add(item);
        }

        public void Remove(T item)
        {
            List.Remove(item);
        }
    }
}
