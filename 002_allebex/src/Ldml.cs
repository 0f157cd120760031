/*
 * XmlSerializer classes for an ldml document whose annotations hold cp and type attributes plus
 * text. Read loads one from an embedded resource.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Serialization;

namespace allebex {
#region Deserialization classes for ldml

    [XmlRoot("ldml")]
    public class ldml {
        public annotation[] annotations;

        public static ldml Read(string filename) {
            ldml ldml = null;
            try {
                XmlSerializer serializer = new XmlSerializer(typeof(ldml));

                // The name must be a manifest resource name in this assembly. A missing resource
                // or malformed XML both end in a null result.
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(filename)) {
                    ldml = (ldml) serializer.Deserialize(stream);
                }
            } catch (Exception) {
                // nop
            }
            return ldml;
        }

    }

    public class annotation {
        [XmlAttribute]
        public string cp;
        [XmlAttribute]
        public string type;
        [XmlText]
        public string[] text;
    }

    #endregion

}
