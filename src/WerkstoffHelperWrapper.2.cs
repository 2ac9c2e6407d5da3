namespace Alredor.Common
{
    using System;
    using System.Data;
    using Alredor.Common.Werkstoff;

    /// <summary>
    /// Each member forwards unchanged to the static WerkstoffHelper method of the same signature,
    /// so behaviour and exceptions are the same as calling it directly.
    /// </summary>
    public class WerkstoffHelperWrapper : IWerkstoffHelper
    {
        public DataRow GetAnalyseRow(DataRow _wksRow)
        {
            return Alredor.Common.WerkstoffHelper.GetAnalyseRow(_wksRow);
        }
        public DataRow GetAnalysisSource(DataRow wksRow)
        {
            return Alredor.Common.WerkstoffHelper.GetAnalysisSource(wksRow);
        }

        public string GetAnlyMinMaxString(string element, decimal min, decimal max)
        {
            return Alredor.Common.WerkstoffHelper.GetAnlyMinMaxString(element, min, max);
        }

        public string GetWksFullName(Guid wksId)
        {
            return Alredor.Common.WerkstoffHelper.GetWksFullName(wksId);
        }
        public string GetLandFull(string wksId)
        {
            return Alredor.Common.WerkstoffHelper.GetLandFull(wksId);
        }
        public DataRow GetQuelleRow(DataRow wksRow)
        {
            return Alredor.Common.WerkstoffHelper.GetQuelleRow(wksRow);
        }
        public DataRow GetWerkstoffById(string id)
        {
            return Alredor.Common.WerkstoffHelper.GetWerkstoffById(id);
        }
        public DataRow GetWerkstoffById(string id, bool addColumnWksGrp)
        {
            return Alredor.Common.WerkstoffHelper.GetWerkstoffById(id, addColumnWksGrp);
        }
        public string GetWksName(DataRow wksRow)
        {
            return Alredor.Common.WerkstoffHelper.GetWksName(wksRow);
        }
        public string GetWksName(DataRow wksRow, bool wksNrFirst)
        {
            return Alredor.Common.WerkstoffHelper.GetWksName(wksRow, wksNrFirst);
        }
        public string GetWksName(string nummer, string name)
        {
            return Alredor.Common.WerkstoffHelper.GetWksName(nummer, name);
        }
        public string GetWksName(string nummer, string name, bool wksNrFirst)
        {
            return Alredor.Common.WerkstoffHelper.GetWksName(nummer, name, wksNrFirst);
        }
    }
}
