/*
 * Runs parameterised SQL through the ADO.NET provider named by the Store connection string, and
 * maps rows to and from model objects by property name. Each Query or Execute opens its own
 * connection and closes it when done, so there is no shared connection or transaction. Insert and
 * Update build their column lists by reflection from every public property except the key, and
 * ToModel copies the first row back.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Web;

namespace ZoomLa.Common
{
    /// <summary>
    /// SQLite 数据访问：参数按 @p0、@p1… 依次传入；模型属性与同名列对应
    /// </summary>
    public static class SqlHelper
    {
        private static DbConnection Open()
        {
            // The config must hold a Store connection string whose ProviderName is registered with
            // DbProviderFactories.
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["Store"];
            DbConnection conn = DbProviderFactories.GetFactory(cs.ProviderName).CreateConnection();
            // |DataDirectory| expands to the application's App_Data folder.
            conn.ConnectionString = cs.ConnectionString.Replace("|DataDirectory|", HttpRuntime.AppDomainAppPath + "App_Data/");
            conn.Open();
            return conn;
        }

        private static DbCommand Command(DbConnection conn, string sql, object[] args)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < args.Length; i++)
            {
                DbParameter p = cmd.CreateParameter();
                // Parameter names follow argument position: args[0] binds @p0, args[1] binds @p1,
                // and so on. A null argument is sent as DBNull.
                p.ParameterName = "@p" + i;
                p.Value = args[i] ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        public static DataTable Query(string sql, params object[] args)
        {
            using (DbConnection conn = Open())
            using (DbDataReader reader = Command(conn, sql, args).ExecuteReader())
            {
                DataTable dt = new DataTable();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Columns are typed as object, so values keep the provider's own types, and
                    // callers convert them, for example with DataConverter.
                    dt.Columns.Add(reader.GetName(i), typeof(object));
                }
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    // All rows are loaded while the connection is open, so the table stays usable
                    // after the connection is disposed.
                    dt.Rows.Add(values);
                }
                return dt;
            }
        }

        public static int Execute(string sql, params object[] args)
        {
            using (DbConnection conn = Open())
            {
                // Returns the number of affected rows, and the callers in this code treat a count
                // above 0 as success.
                return Command(conn, sql, args).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 模型中除主键外的属性
        /// </summary>
        private static PropertyInfo[] Columns(object model, string key)
        {
            // The key match ignores case, so the key "id" also drops a property named ID.
            return model.GetType().GetProperties().Where(p => !p.Name.Equals(key, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        /// <summary>
        /// 插入模型除主键外的全部属性
        /// </summary>
        public static bool Insert(string table, string key, object model)
        {
            PropertyInfo[] columns = Columns(model, key);
            // Column names and values come from the same property array, so they line up. For
            // example, M_UserRecei with key ID gives INSERT INTO UserRecei (UserID,ReceivName,…)
            // VALUES (@p0,@p1,…).
            return Execute("INSERT INTO " + table + " (" + string.Join(",", columns.Select(p => p.Name)) + ") VALUES ("
                + string.Join(",", columns.Select((p, i) => "@p" + i)) + ")", columns.Select(p => p.GetValue(model, null)).ToArray()) > 0;
        }

        /// <summary>
        /// 按主键更新模型的全部属性
        /// </summary>
        public static bool Update(string table, string key, object model)
        {
            PropertyInfo[] columns = Columns(model, key);
            // GetProperty needs the key in the property's exact case, although Columns ignores
            // case.
            object id = model.GetType().GetProperty(key).GetValue(model, null);
            // The key takes the last parameter number. With n columns it is @pn, which matches the
            // id appended after the values.
            return Execute("UPDATE " + table + " SET " + string.Join(",", columns.Select((p, i) => p.Name + "=@p" + i)) + " WHERE " + key + "=@p" + columns.Length,
                columns.Select(p => p.GetValue(model, null)).Concat(new[] { id }).ToArray()) > 0;
        }

        /// <summary>
        /// 首行转为模型；无行时返回空模型
        /// </summary>
        public static T ToModel<T>(DataTable dt) where T : new()
        {
            T model = new T();
            // With no rows, the result is a fresh model holding its default values, such as UserID
            // 0.
            if (dt.Rows.Count == 0) { return model; }
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                // Columns missing from the result and DBNull cells leave the property at its
                // initial value.
                if (!dt.Columns.Contains(p.Name) || dt.Rows[0][p.Name] is DBNull) { continue; }
                object value = dt.Rows[0][p.Name];
                // DateTime properties go through CDate and all others through Convert.ChangeType;
                // for example, a long 5 becomes an int 5.
                p.SetValue(model, p.PropertyType == typeof(DateTime) ? DataConverter.CDate(value) : Convert.ChangeType(value, p.PropertyType), null);
            }
            return model;
        }
    }
}
