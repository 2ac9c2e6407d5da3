using System;
using System.Data;

namespace Alredor.Common
{
    /// <summary>
    /// Instance wrapper that forwards every call to the static WerkstoffHelper, so callers can use
    /// it through IWerkstoffHelper.
    /// </summary>
    public class WerkstoffHelperWrapper : IWerkstoffHelper
    {
        /// <summary>
        /// Returns the analyse source row to the wksRow. 
        /// </summary>
        public DataRow GetAnalyseRow(DataRow wksRow)
        {
            return WerkstoffHelper.GetAnalyseRow(wksRow);
        }

        /// <summary>
        /// Returns the analysis source row to the wksRow. 
        /// </summary>
        public DataRow GetAnalysisSource(DataRow wksRow)
        {
            return WerkstoffHelper.GetAnalysisSource(wksRow);
        }

        public String GetAnlyMinMaxString(String element, Decimal min, Decimal max)
        {
            return WerkstoffHelper.GetAnlyMinMaxString(element, min, max);
        }        

        public String GetWksFullName(Guid wksId)
        {
            return WerkstoffHelper.GetWksFullName(wksId);
        }

        public String GetLandFull(String wksId)
        {
            return WerkstoffHelper.GetLandFull(wksId);
        }

        /// <summary>
        /// Returns the quelle source row to the wksRow. 
        /// </summary>
        public DataRow GetQuelleRow(DataRow wksRow)
        {
            return WerkstoffHelper.GetQuelleRow(wksRow);
        }

        /// <summary>
        /// Returns the Werkstoff datarow to the specifiy wksId.
        /// </summary>
        public DataRow GetWerkstoffById(String id)
        {
            return WerkstoffHelper.GetWerkstoffById(id);
        }

        /// <summary>
        /// Returns the Werkstoff datarow to the specifiy wksId.
        /// </summary> 
        public DataRow GetWerkstoffById(String id, Boolean addColumnWksGrp)
        {
            return WerkstoffHelper.GetWerkstoffById(id, addColumnWksGrp);
        }

        public String GetWksName(DataRow wksRow)
        {
            return WerkstoffHelper.GetWksName(wksRow);
        }

        public String GetWksName(DataRow wksRow, Boolean wksNrFirst)
        {
            return WerkstoffHelper.GetWksName(wksRow, wksNrFirst);
        }

        public String GetWksName(String nummer, String name)
        {
            return WerkstoffHelper.GetWksName(nummer, name);
        }

        public String GetWksName(String nummer, String name, Boolean wksNrFirst)
        {
            return WerkstoffHelper.GetWksName(nummer, name, wksNrFirst);
        }


    }
}
