/*
 * Reads and writes name-value rows in the settings table. GetValue and GetString pass the name as
 * a query parameter, while SetValue checks for an existing row and then either updates it or calls
 * Create, which inserts a row with a new Guid id.
 */
using System;

using TaldaVo.Data;

namespace Alredor.Common
{
    public static class DbSettings
    {
        public static object GetValue(string name)
        {
            return meldavelDataTable.ExecuteScalar(@"SELECT settings_value FROM settings WHERE settings_name=%ID%", name);
        }

        /// <summary>
        /// A missing setting gives an empty string rather than null.
        /// </summary>
        public static string GetString(SettingName name)
        {   
            string stringValue = string.Empty;

            object objValue = meldavelDataTable.ExecuteScalar(@"SELECT settings_value FROM settings WHERE settings_name=%ID%", name.ToString());

            if (objValue != null)
                stringValue = objValue.ToString();
            
            return stringValue;
        }
        
        public static void SetValue(string name, object value)
        {
            // A null value writes nothing, so any stored value stays in place.
            if (value == null)
                return;

            // Single quotes are doubled because the name is placed inside a quoted literal, e.g.
            // a'b becomes a''b.
            string safeName = name == null ? null : name.Replace("'", "''");

            if (meldavelDataTable.ExecuteScalar(@"SELECT 1 FROM settings WHERE settings_name='" + safeName + "'") == null)
            {
                Create(name, value);
            }
            else
                meldavelDataTable.Update("settings", new string[] { "settings_value" }, new object[] { value },
                    "settings_name='" + safeName + "'");
        }

        public static void Create(string name, object value)
        {
            meldavelDataTable.Insert("settings", "settings_id,settings_name,settings_value",
                Guid.NewGuid(), name, value);
        }
    }
}
