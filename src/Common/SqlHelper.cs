using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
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
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["Store"];
            DbConnection conn = DbProviderFactories.GetFactory(cs.ProviderName).CreateConnection();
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
                    dt.Columns.Add(reader.GetName(i), typeof(object));
                }
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    dt.Rows.Add(values);
                }
                return dt;
            }
        }

        public static int Execute(string sql, params object[] args)
        {
            using (DbConnection conn = Open())
            {
                return Command(conn, sql, args).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 插入模型除主键外的全部属性
        /// </summary>
        public static bool Insert(string table, string key, object model)
        {
            List<string> columns = new List<string>();
            List<string> names = new List<string>();
            List<object> values = new List<object>();
            foreach (PropertyInfo p in model.GetType().GetProperties())
            {
                if (p.Name.Equals(key, StringComparison.OrdinalIgnoreCase)) { continue; }
                columns.Add(p.Name);
                names.Add("@p" + values.Count);
                values.Add(p.GetValue(model, null));
            }
            return Execute("INSERT INTO " + table + " (" + string.Join(",", columns) + ") VALUES (" + string.Join(",", names) + ")", values.ToArray()) > 0;
        }

        /// <summary>
        /// 按主键更新模型的全部属性
        /// </summary>
        public static bool Update(string table, string key, object model)
        {
            List<string> sets = new List<string>();
            List<object> values = new List<object>();
            object id = null;
            foreach (PropertyInfo p in model.GetType().GetProperties())
            {
                if (p.Name.Equals(key, StringComparison.OrdinalIgnoreCase)) { id = p.GetValue(model, null); continue; }
                sets.Add(p.Name + "=@p" + values.Count);
                values.Add(p.GetValue(model, null));
            }
            values.Add(id);
            return Execute("UPDATE " + table + " SET " + string.Join(",", sets) + " WHERE " + key + "=@p" + (values.Count - 1), values.ToArray()) > 0;
        }

        /// <summary>
        /// 首行转为模型；无行时返回空模型
        /// </summary>
        public static T ToModel<T>(DataTable dt) where T : new()
        {
            T model = new T();
            if (dt.Rows.Count == 0) { return model; }
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                if (!dt.Columns.Contains(p.Name) || dt.Rows[0][p.Name] is DBNull) { continue; }
                object value = dt.Rows[0][p.Name];
                p.SetValue(model, p.PropertyType == typeof(DateTime) ? DataConverter.CDate(value) : Convert.ChangeType(value, p.PropertyType), null);
            }
            return model;
        }
    }
}
