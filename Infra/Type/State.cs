namespace Infra.Type
{
    /// <summary>What a DAO last did with an entity (BasicEntity.State); each value stands under the names the DAOs use.</summary>
    public static class State
    {
        public const int NONE = 0;
        public const int Unchanged = NONE;
        public const int Persisted = NONE;
        public const int ADDED = 1;
        public const int Added = ADDED;
        public const int INSERTED = ADDED;
        public const int DELETED = 2;
        public const int Deleted = DELETED;
        public const int REMOVED = DELETED;
    }
}
