/*
 * Entity reference whose importance comes from its type alone and whose inclusion test is plain
 * equality on Id and Type; Create builds one from a data row, recording sport and season columns
 * as neighbours it needs.
 */
using System.Data;
using com.dranelio.enums;
using System.Runtime.Serialization;

namespace com.dranelio.url.v6
{
    [DataContract]
    public class EntityContextReference : BaseContextReference
    {
        #region Override properties from BaseContextReference

        public override Importance Importance
        {
            // A new high-level importance is built on each read from the value given for the type.
            get { return new HighLevelImportance(TypeNuHelper.GetImportance(Type)); }
        }

        #endregion

        #region Constructors

        public EntityContextReference()
        {
        }

        public EntityContextReference(TypeNu Type, int Id)
            : this()
        {
            this.Type = Type;
            this.Id = Id;
        }

        public EntityContextReference(IContextReference item)
            : this()
        {
            Type = item.Type;
            Id = item.Id;
        }

        #endregion

        #region Create

        internal static IContextReference Create(DataRow row)
        {
            IContextReference entity = new EntityContextReference();

            entity.Id = (int)row["ID"];

            // Only ID is required; a TYPE_NU column must hold a short, and SPO_ID and SPN_ID add
            // Sport and Season references that IsValid later expects among the neighbours.
            if (row.Table.Columns.Contains("TYPE_NU"))
                entity.Type = (TypeNu)((short)row["TYPE_NU"]);

            if (row.Table.Columns.Contains("SPO_ID"))
                entity.NeededContextNeighbours.Add(new EntityContextReference(TypeNu.Sport, (int)row["SPO_ID"]));

            if (row.Table.Columns.Contains("SPN_ID"))
                entity.NeededContextNeighbours.Add(new EntityContextReference(TypeNu.Season, (int)row["SPN_ID"]));

            return entity;
        }

        #endregion

        #region Override methods from BaseContextReference

        public override bool IsIncludedIn(IContextReference item)
        {
            return Equals(item);
        }

        #endregion
    }
}
