/*
 * Instance form of WerkstoffHelper's static methods: each member has the signature of a static
 * method of the same name there. WerkstoffHelper.Wrapper returns the single implementation, which
 * WerkstoffHelper's static constructor creates once.
 */
namespace Alredor.Common
{
	using System;
	using System.Data;

	public interface IWerkstoffHelper
	{
		DataRow GetAnalyseRow(DataRow wksRow);
		DataRow GetAnalysisSource(DataRow wksRow);
		string GetAnlyMinMaxString(string element, decimal min, decimal max);
		string GetWksFullName(Guid wksId);
		string GetLandFull(string wksId);
		DataRow GetQuelleRow(DataRow wksRow);
		DataRow GetWerkstoffById(string id);
		DataRow GetWerkstoffById(string id, bool addColumnWksGrp);
		string GetWksName(DataRow wksRow);
		string GetWksName(DataRow wksRow, bool wksNrFirst);
		string GetWksName(string nummer, string name);
		string GetWksName(string nummer, string name, bool wksNrFirst);
	}
}
