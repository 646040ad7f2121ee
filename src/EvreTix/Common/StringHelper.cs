using System.Text;

namespace EvreTix.Common
{
    public static class StringHelper
    {
        /// <summary>Appends str, with a comma first when the builder is not empty.</summary>
        public static void AppendString(StringBuilder sb, string str)
        {
            if (sb.Length > 0)
            {
                sb.Append(",");
            }
            sb.Append(str);
        }

        /// <summary>32 lower-case hex digits of the MD5 of the UTF-8 bytes.</summary>
        public static string MD5(string str)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(str)))
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
