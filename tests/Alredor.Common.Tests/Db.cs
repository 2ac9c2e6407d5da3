/*
 * Sets up shared fixtures for the library tests: a PostgreSQL connection on AlredorApp that Reset
 * empties and refills with a known set of linked rows, and helpers that run SQL with positional
 * parameters. It also drives the UI from test code: it raises Click on any control, runs code
 * under a chosen UI culture, and answers message boxes and modal dialogs from Application.Idle
 * handlers once they appear. Reset must run before any Exec or Scalar call, because Command uses
 * the connection that Reset creates. The answer helpers keep their state in static fields shared
 * by every test, which is why test parallelization is switched off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Alredor.Common.Tests
{
	/// <summary>The caller's licence: the unlicensed trial, the only one here.</summary>
	public class TrialProgramInfo : IAlredorProgramInfo
	{
		public bool IsMeldavelVersion { get { return false; } }
		public bool IsLicense { get { return false; } }
		public bool IsTrailVersion { get { return true; } }
		public AlredorVersion AlredorVersion { get { return AlredorVersion.License; } }
		public int GetTrailLeftDays() { return 0; }
		public void Logout() { }
		public DialogResult OpenLicenseManager() { return DialogResult.Cancel; }
	}

	/// <summary>The stand-in database (stubs/sqlserver) and the sample rows each test starts from.</summary>
	public static class Db
	{
		/// <summary>
		/// Each id is created once per test run, so Reset reinserts rows with the same keys every
		/// time, and tests can find those rows through these fields. The values differ from one run
		/// to the next.
		/// </summary>
		public static readonly Guid LandDe = Guid.NewGuid(), LandUs = Guid.NewGuid();
		public static readonly Guid Norm = Guid.NewGuid(), Lwerk = Guid.NewGuid(), Vgl = Guid.NewGuid(), VglLwerk = Guid.NewGuid();
		public static readonly Guid Anly = Guid.NewGuid(), WksNorm = Guid.NewGuid(), WksLwerk = Guid.NewGuid();
		public static readonly Guid Que = Guid.NewGuid();

		public static string ConnectionString
		{
			get
			{
				// The NAVIMAT_DB environment variable, when set, replaces the built-in local
				// connection string.
				return Environment.GetEnvironmentVariable("NAVIMAT_DB")
					?? "Host=127.0.0.1;Database=navimat;Username=navimatuser;Password=navimat;Search Path=dbo";
			}
		}

		/// <summary>Connects AlredorApp to the emptied database with the sample rows.</summary>
		public static void Reset()
		{
			// The connection is created only on the first Reset and reused afterwards. Command
			// opens it on first use and leaves it open for every later statement.
			if (AlredorApp.DbConnection == null)
				AlredorApp.DbConnection = new NpgsqlConnection(ConnectionString);
			AlredorApp.ProgramInfo = new TrialProgramInfo();
			// Drops answers queued by an earlier test that never showed a message box, so they
			// cannot be applied to a box in this test.
			_answers.Clear();
			// CASCADE also empties any table that references one of these through a foreign key.
			// The inserts below run parents first: land before norm and lwerk, then anly, vgl and
			// norm before the wks rows that point at them.
			Exec("TRUNCATE settings, vgl_wksgrp, wksgrp, wks, anly, vgl, norm, lwerk, land, que CASCADE");
			Exec("INSERT INTO land VALUES (@p0,'D','Deutschland','Germany'), (@p1,'USA','Vereinigte Staaten','United States')", LandDe, LandUs);
			Exec("INSERT INTO norm (norm_id,norm_bezeichnung,norm_titel,norm_titel_en,norm_hinweis,norm_hinweis_en,norm_status,norm_land_id) VALUES (@p0,'EN 10088-3','Nichtrostende Stähle','Stainless steels','Ersetzt DIN 17440','Replaces DIN 17440','U',@p1)", Norm, LandDe);
			Exec("INSERT INTO lwerk VALUES (@p0,'Stahlwerk Nord','G',@p1)", Lwerk, LandUs);
			Exec("INSERT INTO vgl VALUES (@p0,'1.4301'), (@p1,'N-304')", Vgl, VglLwerk);
			Exec("INSERT INTO anly (anly_id,anly_c2,anly_cr1,anly_cr2,anly_ni1,anly_ni2,anly_b2,anly_basis,anly_caequimax) VALUES (@p0,0.07,17.5,19.5,8,10.5,0.0008,'Fe',0.5)", Anly);
			// This wks row refers to the norm and has NULL in its last column. The next row is the
			// reverse: an empty first text, a NULL norm and a reference to the lwerk.
			Exec("INSERT INTO wks VALUES (@p0,'1.4301','X5CrNi18-10','U',2,@p1,@p2,@p3,NULL)", WksNorm, Anly, Vgl, Norm);
			Exec("INSERT INTO wks VALUES (@p0,'','Nord 304','G',3,@p1,@p2,NULL,@p3)", WksLwerk, Anly, VglLwerk, Lwerk);
			// These group ids are needed only to link rows within Reset, so they are locals and
			// are not exposed.
			Guid g1 = Guid.NewGuid(), g2 = Guid.NewGuid();
			Exec("INSERT INTO wksgrp VALUES (@p0,'Nichtrostend','Stainless'), (@p1,'Austenit','Austenitic')", g1, g2);
			// @p0 is used twice, which links the one vgl row to both groups.
			Exec("INSERT INTO vgl_wksgrp VALUES (@p0,@p1), (@p0,@p2)", Vgl, g1, g2);
			Exec("INSERT INTO que VALUES (@p0,'Eigene Prüfung','Own test','G',7,false)", Que);
			Exec("INSERT INTO settings VALUES (@p0,'Copyright','2026 Muster')", Guid.NewGuid());
		}

		/// <summary>The statement on AlredorApp's connection with the values as @p0, @p1, ….</summary>
		private static IDbCommand Command(string sql, object[] values)
		{
			IDbConnection connection = AlredorApp.DbConnection;
			// Opens the connection only if it is closed, and leaves it open so that later commands
			// reuse it.
			if (connection.State != ConnectionState.Open) connection.Open();
			IDbCommand command = connection.CreateCommand();
			command.CommandText = sql;
			for (int i = 0; i < values.Length; i++)
			{
				IDbDataParameter parameter = command.CreateParameter();
				// The names follow argument position, so values[0] binds to @p0 in the SQL text.
				parameter.ParameterName = "p" + i;
				// ADO.NET sends SQL NULL only for DBNull.Value, so a null argument is converted
				// here.
				parameter.Value = values[i] ?? DBNull.Value;
				command.Parameters.Add(parameter);
			}
			return command;
		}

		public static int Exec(string sql, params object[] values)
		{
			// The command is disposed after it runs; the connection stays open. Returns the number
			// of affected rows.
			using (IDbCommand command = Command(sql, values))
				return command.ExecuteNonQuery();
		}

		public static object Scalar(string sql, params object[] values)
		{
			// Returns the first column of the first row, or null if the query returns no rows.
			using (IDbCommand command = Command(sql, values))
				return command.ExecuteScalar();
		}

		/// <summary>Clicks the control as the user does.</summary>
		public static void Click(Control control)
		{
			// Calls the protected Control.OnClick through reflection. This raises Click on any
			// control type, including those without a PerformClick method.
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		/// <summary>Runs action with the UI culture (and so the data language) of name.</summary>
		public static void InCulture(string name, Action action)
		{
			CultureInfo old = Thread.CurrentThread.CurrentUICulture;
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(name);
			// The finally block restores the previous UI culture even if action throws.
			try { action(); }
			finally { Thread.CurrentThread.CurrentUICulture = old; }
		}

		public static T InCultureResult<T>(string name, Func<T> func)
		{
			T result = default(T);
			// The lambda writes to the captured local, so the value returned by func comes back
			// through InCulture, which has no return value.
			InCulture(name, () => { result = func(); });
			return result;
		}

		/// <summary>
		/// Answers waiting to be applied, in the order the message boxes are expected to appear.
		/// Each pairs a button text with an optional list that receives the box's caption.
		/// </summary>
		private static readonly Queue<KeyValuePair<string, List<string>>> _answers = new Queue<KeyValuePair<string, List<string>>>();
		/// <summary>
		/// Message boxes already answered. A box can still be open on the next idle pass after its
		/// button is pressed, and this list stops it from consuming a second answer.
		/// </summary>
		private static readonly List<Form> _answered = new List<Form>();
		private static bool _answering;

		/// <summary>Presses the button of the next message box shown; its caption goes into captions.</summary>
		public static void AnswerMessageBox(string button, List<string> captions)
		{
			_answers.Enqueue(new KeyValuePair<string, List<string>>(button, captions));
			// The idle handler is attached only once per process; later calls only add to the
			// queue.
			if (_answering) return;
			_answering = true;
			// Idle fires while a message loop is pumping, including the modal loop inside
			// MessageBox.Show. That lets this handler run while the code under test is blocked on
			// the box.
			Application.Idle += delegate
			{
				if (_answers.Count == 0) return;
				foreach (Form form in Application.OpenForms)
				{
					// Message boxes are identified by the full name of the form type that Windows
					// Forms uses internally for them. Hidden forms and boxes already answered are
					// skipped.
					if (form.GetType().FullName != "System.Windows.Forms.MessageBox+MessageBoxForm" || !form.Visible || _answered.Contains(form)) continue;
					_answered.Add(form);
					KeyValuePair<string, List<string>> answer = _answers.Dequeue();
					if (answer.Value != null) answer.Value.Add(form.Text);
					foreach (Control control in form.Controls)
						if (control is Button && control.Text.Replace("&", "") == answer.Key) { ((Button)control).PerformClick(); return; }
					// At most one message box is answered per idle pass.
					return;
				}
			};
		}

		/// <summary>Answers the next modal dialog of type T as a user would, once it is shown.</summary>
		public static void WhenShown<T>(Action<T> answer) where T : Form
		{
			// The handler is first declared as null so the delegate body can refer to itself when
			// it unsubscribes.
			EventHandler idle = null;
			idle = delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is T && form.Visible)
					{
						// Unsubscribing before calling answer means each WhenShown call handles
						// exactly one dialog. It also means the handler cannot run again if answer
						// itself pumps messages.
						Application.Idle -= idle;
						// A failing answer closes the dialog, so the run fails instead of hanging.
						bool answered = false;
						try
						{
							answer((T)form);
							answered = true;
						}
						finally
						{
							if (!answered)
								form.Close();
						}
						return;
					}
				}
			};
			Application.Idle += idle;
		}
	}
}
