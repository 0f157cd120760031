using System.Collections.Generic;
using System.Dynamic;

namespace allebex
{
    /// <summary>
    /// The parameters of the lansano dialogs, one object per dialog key, kept for the whole
    /// session so a dialog opened again finds what it left there.
    /// </summary>
    public static class MWData
    {
        private static readonly Dictionary<string, ExpandoObject> m_Data = new Dictionary<string, ExpandoObject>();

        public static ExpandoObject DATA(string key)
        {
            ExpandoObject data;
            if (!m_Data.TryGetValue(key, out data))
            {
                data = new ExpandoObject();
                m_Data.Add(key, data);
            }
            return data;
        }
    }
}
