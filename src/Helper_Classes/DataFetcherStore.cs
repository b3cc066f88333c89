using System.Collections.Generic;
using VelleNix;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// Objects kept in the database, each loaded once: an object fetched again, or stored again,
    /// is the one already in memory.
    /// </summary>
    public abstract class DataFetcherStore<T> where T : class
    {
        private readonly Dictionary<long, T> _byId = new Dictionary<long, T>();
        private readonly Dictionary<T, long> _idOf = new Dictionary<T, long>();

        /// <summary>
        /// The object stored under the ID, loaded from the database the first time.
        /// </summary>
        public T Fetch(long id)
        {
            T item;
            if (!_byId.TryGetValue(id, out item))
            {
                item = GetItemFromDatabase(id);
                Remember(id, item);
            }
            return item;
        }

        /// <summary>
        /// Stores the object, unless it is stored already, and gives its ID.
        /// </summary>
        public long Store(T item)
        {
            long id;
            if (_idOf.TryGetValue(item, out id))
                return id;
            var keyed = item as IHaveDatabaseKey;
            if (keyed != null && keyed.DatabaseKey > 0)
                id = keyed.DatabaseKey;
            else
                id = PutItemToDatabase(item);
            Remember(id, item);
            return id;
        }

        private void Remember(long id, T item)
        {
            _byId[id] = item;
            _idOf[item] = id;
            var keyed = item as IHaveDatabaseKey;
            if (keyed != null)
                keyed.DatabaseKey = id;
        }

        protected abstract T GetItemFromDatabase(long id);

        protected abstract long PutItemToDatabase(T item);
    }
}
