/*
 * Lists every payment platform row as a DataTable, ordered by PayPlatID.
 */
using System.Data;
using ZoomLa.Common;

namespace ZoomLa.BLL
{
    public class B_PayPlat
    {
        public DataTable GetPayPlatAll()
        {
            return SqlHelper.Query("SELECT * FROM PayPlat ORDER BY PayPlatID");
        }
    }
}
