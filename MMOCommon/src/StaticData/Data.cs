/*
 * Defines record classes whose columns are nullable Variant values, a Table that finds records by
 * integer id, and Data, which groups four replicated tables in one ReplicateTables object.
 * GetReplicationTables hands out that object itself, not a copy.
 */
using System.Collections.Generic;
using Sql2Cs;

namespace StaticData
{
    /// <summary>
    /// The static tables. The replicated ones are filled by the reception server's
    /// Rc2Cl_UpdateStaticDb event, and weapon and bullet read those same tables.
    /// </summary>
    public class Data
    {
        public const string DATA_VERSION = "1";

        private ReplicateTables m_replication = new ReplicateTables();

        public Table<weapon> weapon { get { return m_replication.weapon; } }
        public Table<bullet> bullet { get { return m_replication.bullet; } }

        public ReplicateTables GetReplicationTables()
        {
            return m_replication;
        }

        public class ReplicateTables
        {
            public Table<bullet> bullet = new Table<bullet>();
            public Table<interactor> interactor = new Table<interactor>();
            public Table<vehicle> vehicle = new Table<vehicle>();
            public Table<weapon> weapon = new Table<weapon>();
        }
    }

    /// <summary>
    /// Records by id; an id the table lacks gives null.
    /// </summary>
    public class Table<T> : Dictionary<int, T> where T : class
    {
        /// <summary>
        /// Hides Dictionary's indexer. Read through Table&lt;T&gt;, a missing id gives null, but
        /// code that holds the table as Dictionary&lt;int, T&gt; gets the base indexer, which
        /// throws KeyNotFoundException.
        /// </summary>
        public new T this[int id]
        {
            get
            {
                T record;
                TryGetValue(id, out record);
                return record;
            }
        }
    }

    public enum EChunks : byte
    {
    }

    public class item
    {
        /// <summary>
        /// Each column is a Variant, so a column can be marked null apart from its value. A Variant
        /// built with no argument has m_isNull set to true.
        /// </summary>
        public Variant<int> id;
        public Variant<int> vehicle_id;
        public Variant<int> weapon_id;
        public Variant<int> custom_item_id;
        public Variant<int> upgrade_armor;
        public Variant<int> upgrade_engine;
        public Variant<int> upgrade_gun;
        public Variant<int> upgrade_tower;
        public Variant<int> upgrade_track;
    }

    public class weapon
    {
        public Variant<int> id;
        public Variant<int> bullet_id;
        public Variant<int> bullets_count;
        public Variant<int> bullets_per_attack;
        public Variant<float> cooldown;
        public Variant<float> reload_time;
    }

    public class bullet
    {
    }

    public class vehicle
    {
    }

    public class interactor
    {
    }
}
