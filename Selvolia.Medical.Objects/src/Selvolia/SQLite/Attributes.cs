namespace Selvolia.SQLite
{
    /// <summary>sqlite-net's [Table], reachable as SQLite.Table from the Selvolia namespaces.</summary>
    public class TableAttribute : global::SQLite.TableAttribute
    {
        #region Constructors

        public TableAttribute(string _name) : base(_name)
        {
        }

        #endregion
    }

    /// <summary>sqlite-net's [Ignore], reachable as SQLite.Ignore from the Selvolia namespaces.</summary>
    public class IgnoreAttribute : global::SQLite.IgnoreAttribute
    {
    }
}
