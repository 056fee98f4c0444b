// Stand-in for the EA host's Connector (a relationship between two elements).
namespace EA
{
    /// <summary>A connector from ClientID to SupplierID; it joins the model on its first <see cref="Update"/>.</summary>
    public class Connector
    {
        internal readonly Repository Repo;
        internal string StereotypeFull = "";
        internal int ConnectorID;

        internal Connector(Repository repo, string name, string type, int clientId)
        {
            Repo = repo;
            Name = name;
            Type = type ?? "";
            ClientID = clientId;
        }

        public string Name { get; set; }

        public string Type { get; set; }

        /// <summary>Written qualified, read bare.</summary>
        public string Stereotype
        {
            get => Repository.BareStereotype(StereotypeFull);
            set => StereotypeFull = value ?? "";
        }

        public int ClientID { get; set; }

        public int SupplierID { get; set; }

        public string ConnectorGUID { get; internal set; }

        /// <summary>Stores the connector (the first call adds it to the model).</summary>
        public bool Update()
        {
            if (ConnectorID == 0)
                Repo.Add(this);
            return true;
        }
    }
}
