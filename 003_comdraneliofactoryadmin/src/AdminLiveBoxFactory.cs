/*
 * Reads and saves the live box sorting for one language, either the general list or the list under
 * a parent entity, through two admin stored procedures. Reading gives each sorter a 1-based Order
 * from its row position. Saving groups the given sorters by Parent. For each group it reloads the
 * stored list, splices the edited sorters in at their Order with an OrderDate placed between their
 * neighbours, and respaces dates that are less than a second apart. The result goes to the update
 * procedure as three table-valued parameters split by data type. Order dates run downward, so a
 * later date ranks higher.
 */
using System.Collections.Generic;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using System.Linq;

namespace com.dranelio.factory.admin
{
    public class AdminLiveBoxFactory
    {
        private const string PS_ADMIN_LIVEBOX_SORTER = "V6PS_ADMIN_LIVEBOX_SORTER";
        private const string PU_ADMIN_LIVEBOX_SORTER = "V6PU_ADMIN_LIVEBOX_SORTER";

        /// <summary>
        /// A null parent loads the general list; otherwise the parent's id is passed under a
        /// parameter named after its data type. Order is set after Add, so it equals the 1-based
        /// position in the procedure's row order, and ComputeLiveboxSortersToSave uses that
        /// position for splicing.
        /// </summary>
        public List<AdminLiveBoxSorter> GetAdminLiveBoxSorters(AdminEntityLocalized parentEntity, AdminLanguage language)
        {
            List<AdminLiveBoxSorter> returnedVal = new List<AdminLiveBoxSorter>();

            Query query = new Query();
            query.CreateParameter("@LAN_ID", (int) language);

            if (parentEntity != null)
            {
                query.CreateParameter("@" + QueryHelper.GetTypeString(parentEntity.DataType), parentEntity.NetsportId);
            }


            DataRowCollection dataRows = query.GetRowsFromSP(Database.Admin, PS_ADMIN_LIVEBOX_SORTER);

            if (dataRows != null && dataRows.Count > 0)
            {
                foreach (DataRow row in dataRows)
                {
                    AdminLiveBoxSorter sorter = BuildAdminLiveBoxSorterFromDataRow(row, language, parentEntity);
                    returnedVal.Add(sorter);
                    sorter.Order = returnedVal.Count;
                }
            }

            return returnedVal;
        }

        /// <summary>
        /// Only Sport, RecurringEvent and Event sorters are sent; other data types are left out.
        /// Each row is id, language, priority and order date, with priority sent as null whenever
        /// there is no order date. All three tables are passed, even when empty, in a single
        /// procedure call.
        /// </summary>
        private void SaveRecomputedAdminLiveBoxSorters(List<AdminLiveBoxSorter> liveBoxSorters, AdminLanguage language)
        {
            Query query = new Query();
            List<object[]> parameterSPo = new List<object[]>(liveBoxSorters.Count);
            List<object[]> parameterReV = new List<object[]>(liveBoxSorters.Count);
            List<object[]> parameterSPs = new List<object[]>(liveBoxSorters.Count);
            for (int i = 0; i < liveBoxSorters.Count; i++)
            {
                object[] sorterRow = new object[] {liveBoxSorters[i].NetsportId, language,
                    liveBoxSorters[i].OrderDate.HasValue?(int?)liveBoxSorters[i].Priority:null, liveBoxSorters[i].OrderDate};
                switch (liveBoxSorters[i].DataType)
                {
                    case AdminDataType.Sport:
                        parameterSPo.Add(sorterRow);
                        break;
                    case AdminDataType.RecurringEvent:
                        parameterReV.Add(sorterRow);
                        break;
                    case AdminDataType.Event:
                        parameterSPs.Add(sorterRow);
                        break;
                }
            }

            query.CreateParameter("@TVP_SPOS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_DATETIME, parameterSPo.ToArray()));
            query.CreateParameter("@TVP_REVS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_DATETIME, parameterReV.ToArray()));
            query.CreateParameter("@TVP_SPES", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_DATETIME, parameterSPs.ToArray()));
            query.ExecuteProcedure(Database.Admin, PU_ADMIN_LIVEBOX_SORTER);
        }

        /// <summary>
        /// Sorters with no Parent form one general group, which is computed against the stored
        /// general list. The rest are grouped by Parent using the dictionary's key equality for
        /// AdminEntityLocalized. The general group is computed even when it is empty, and this
        /// still writes the stored general list back if its dates needed respacing. All groups are
        /// sent in one save.
        /// </summary>
        public void SaveAdminLiveBoxSorters(List<AdminLiveBoxSorter> liveBoxSorters, AdminLanguage language)
        {
            Dictionary<AdminEntityLocalized, List<AdminLiveBoxSorter>> specificSorters = new Dictionary<AdminEntityLocalized, List<AdminLiveBoxSorter>>();
            List<AdminLiveBoxSorter> generalSorters = new List<AdminLiveBoxSorter>();

            List<AdminLiveBoxSorter> liveBoxSortersToSave;

            foreach (AdminLiveBoxSorter sorter in liveBoxSorters)
            {
                if (sorter.Parent != null)
                {
                    List<AdminLiveBoxSorter> parentRelatedSorters = null; 
                    if (!specificSorters.TryGetValue(sorter.Parent, out parentRelatedSorters))
                    {
                        parentRelatedSorters = new List<AdminLiveBoxSorter>();
                        specificSorters.Add(sorter.Parent, parentRelatedSorters);
                    }
                    parentRelatedSorters.Add(sorter);
                
                }
                else
                {
                    generalSorters.Add(sorter);
                }
            }

            liveBoxSortersToSave = ComputeLiveboxSortersToSave(generalSorters, null, language);

            foreach (AdminEntityLocalized parent in specificSorters.Keys)
            {
                liveBoxSortersToSave.AddRange(ComputeLiveboxSortersToSave(specificSorters[parent], parent, language));
            }


            SaveRecomputedAdminLiveBoxSorters(liveBoxSortersToSave, language);

            
        }

        /// <summary>
        /// Stored sorters with the same NetsportId as an edited one are dropped; the data type is
        /// not compared. Edited sorters with an Order are then inserted in ascending Order, each at
        /// index Order-1, capped at the end of the list. Example: stored dates T+5, T+3 and T+1
        /// minutes with an edit at Order 2 give T+4 from ComputeOrderDate, and the list becomes
        /// T+5, T+4, T+3, T+1.
        /// </summary>
        private List<AdminLiveBoxSorter> ComputeLiveboxSortersToSave(List<AdminLiveBoxSorter> modifiedSorters, AdminEntityLocalized parent, AdminLanguage language)
        {
            List<AdminLiveBoxSorter> liveBoxSortersToSave = new List<AdminLiveBoxSorter>(GetAdminLiveBoxSorters(parent, language));

            foreach (AdminLiveBoxSorter liveboxSorter in modifiedSorters)
            {
                AdminLiveBoxSorter toRemove = liveBoxSortersToSave.FirstOrDefault(p => p.NetsportId == liveboxSorter.NetsportId);
                if (toRemove != null)
                {
                    liveBoxSortersToSave.Remove(toRemove);
                }
            }

            foreach (AdminLiveBoxSorter liveboxSorter in modifiedSorters.Where(sorter => sorter.Order.HasValue).OrderBy(sorter => sorter.Order))
            {
                // Only dated sorters are passed, so order indexes that array rather than the full
                // list.
                liveboxSorter.OrderDate = ComputeOrderDate(liveboxSorter.Order.Value, liveBoxSortersToSave.Where(sorter => sorter.OrderDate.HasValue).ToArray());
                liveBoxSortersToSave.Insert(System.Math.Min(liveboxSorter.Order.Value - 1, liveBoxSortersToSave.Count), liveboxSorter);
            }

            // When dates had to be respaced, the whole list is saved, plus the edited sorters
            // without an Order at its end, so every new date reaches the database. Otherwise only
            // the edited sorters are saved, and untouched ones keep their stored dates.
            if (CheckLiveBoxSorterInterval(liveBoxSortersToSave.ToArray()))
            {
                liveBoxSortersToSave.AddRange(modifiedSorters.Where(sorter => !sorter.Order.HasValue).ToArray());
                return liveBoxSortersToSave;
            }
            else
            {
                return modifiedSorters;
            }
        }

        /// <summary>
        /// Picks a date for position order among sorters dated in descending order. With no sorters
        /// it is now; for order 1 it is one minute after the top date, or now if that is later;
        /// between two neighbours it is their midpoint; past the end it is one minute before the
        /// last date. Example: neighbours T+5 and T+3 minutes at order 2 give a drift of -2
        /// minutes, halved to -1, so T+4.
        /// </summary>
        private System.DateTime ComputeOrderDate(int order, AdminLiveBoxSorter[] currentSorters)
        {
            System.DateTime scoreDate = System.DateTime.MinValue;
            if (currentSorters == null || currentSorters.Length == 0)
            {
                scoreDate = System.DateTime.Now;
            }
            else
            {
                if (order == 1)
                {
                    scoreDate = currentSorters[0].OrderDate.Value.Add(System.TimeSpan.FromMinutes(1));
                    System.DateTime now = System.DateTime.Now;
                    if (now > scoreDate)
                    {
                        scoreDate = now;
                    }
                }
                else
                {
                    if (order <= currentSorters.Length)
                    {
                        System.TimeSpan averageDrift = currentSorters[order-1].OrderDate.Value - currentSorters[order - 2].OrderDate.Value;
                        averageDrift = System.TimeSpan.FromMilliseconds(averageDrift.TotalMilliseconds / 2);
                        scoreDate = currentSorters[order - 2].OrderDate.Value + averageDrift;
                    }
                    else
                    {
                        scoreDate = currentSorters[currentSorters.Length - 1].OrderDate.Value.Subtract(System.TimeSpan.FromMinutes(1));
                    }
                }
            }

            return scoreDate;
        }

        /// <summary>
        /// Expects dates in descending order; returns true when two neighbours are under a second
        /// apart or out of order, after spacing all dated ones evenly from the highest date, or now if
        /// later, downwards.
        /// </summary>
        private bool CheckLiveBoxSorterInterval(AdminLiveBoxSorter[] sortersToCheck)
        {
            if (sortersToCheck == null)
                return false;

            System.TimeSpan minimumInterval = System.TimeSpan.FromSeconds(1);

            // next starts at MaxValue so the first dated sorter always passes, and highestDateTime
            // starts at now, so respacing counts down from a time no earlier than the present.
            // Because the scan stops at the first short gap, highestDateTime covers only the
            // sorters before it.
            System.DateTime next = System.DateTime.MaxValue;
            System.DateTime highestDateTime = System.DateTime.Now;
            bool isIntervalTooShort = false;

            for (int i = 0; i < sortersToCheck.Length; i++)
            {
                if (!sortersToCheck[i].OrderDate.HasValue)
                    continue;
                if (next.Subtract(sortersToCheck[i].OrderDate.Value) < minimumInterval)
                {
                    isIntervalTooShort = true;
                    break;
                }
                else
                {
                    if (sortersToCheck[i].OrderDate.Value > highestDateTime)
                    {
                        highestDateTime = sortersToCheck[i].OrderDate.Value;
                    }
                    next = sortersToCheck[i].OrderDate.Value;
                }
            }

            // Undated sorters are skipped but still count in the divisor, and the first dated
            // sorter gets the highest date minus one drift rather than the highest date itself.
            // Example: highest T, lowest T-4s and four dated sorters give a drift of 1s, so the
            // dates become T-1s, T-2s, T-3s, T-4s. The dates are changed on the sorter objects
            // themselves.
            if (isIntervalTooShort)
            {
                System.DateTime lowestDateTime = sortersToCheck.Last(sorter => sorter.OrderDate.HasValue).OrderDate.Value;
                System.TimeSpan averageDrift = System.TimeSpan.FromMilliseconds(highestDateTime.Subtract(lowestDateTime).TotalMilliseconds / sortersToCheck.Length);

                System.DateTime nextOrderDate = highestDateTime;
                for (int i = 0; i < sortersToCheck.Length; i++)
                {
                    if (!sortersToCheck[i].OrderDate.HasValue)
                        continue;
                    sortersToCheck[i].OrderDate = nextOrderDate.Subtract(averageDrift);
                    nextOrderDate = sortersToCheck[i].OrderDate.Value;
                }
            }

            return isIntervalTooShort;
        }


        /// <summary>
        /// TYP_ID, ELN_LOCALIZED_NAME and NETSPORT_ID are cast directly, so they must be non-null;
        /// priority and order date stay unset when null. When the result has an SPN_NAME_CH column
        /// with a value, that value is appended to the localized name after ": ".
        /// </summary>
        private AdminLiveBoxSorter BuildAdminLiveBoxSorterFromDataRow(DataRow row, AdminLanguage language, AdminEntityLocalized parent)
        {
            AdminLiveBoxSorter returnedVal = new AdminLiveBoxSorter((AdminDataType)row["TYP_ID"], language, parent);

            returnedVal.LocalizedName = ((string)row["ELN_LOCALIZED_NAME"]);
            returnedVal.NetsportId = (int)row["NETSPORT_ID"];

            if (row["PRIORITY_NU"] != System.DBNull.Value)
            {
                returnedVal.Priority = (int)row["PRIORITY_NU"];
            }

            if (row["ORDER_DT"] != System.DBNull.Value)
            {
                returnedVal.OrderDate = (System.DateTime)row["ORDER_DT"];
            }

            if (row.Table.Columns.Contains("SPN_NAME_CH") && row["SPN_NAME_CH"] != System.DBNull.Value)
            {
                returnedVal.LocalizedName += ": " + (string)row["SPN_NAME_CH"];
            }
            return returnedVal;
        }

    }
}
