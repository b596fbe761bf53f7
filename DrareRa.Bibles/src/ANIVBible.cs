/*
 * Describes one purchasable translation to the host: its names, a store link, the legal texts and
 * where each is shown, and how its text is loaded. GetBible opens an embedded WPF resource and
 * decrypts it with Rijndael through a CryptoStream. protobuf-net then reads a PluginBible from the
 * decrypted bytes, and Converter.FromPluginBible turns it into the application's Bible. Because
 * the class derives from MarshalByRefObject, callers in another AppDomain reach it through a
 * proxy, while the [Serializable] DisplayStatement objects it returns cross by value.
 */
using DrareRa.DataStructures.Database;
using DrareRa.PluginAPI;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace DrareRa.Bibles
{
    public class ANIVBible : MarshalByRefObject, IPurchasableBible
    {
        /// <summary>
        /// Passed as the GroupID of each statement below, which ties the three notices together.
        /// The value is above Int32.MaxValue, so the constant must stay long.
        /// </summary>
        private const long pluginID = 5786335314;

        private const string copyrightNoticeFull = @"The HOLY BIBLE, NEW INTERNATIONAL VERSION® (ANGLICISED), NIV® text  may  be  quoted  in  any  form  (written,  visual,  electronic or audio), up to and inclusive of five hundred (500) verses without the express written  permission  of  the  publisher,  providing  the  verses  quoted  do  not  amount  to  a  complete book of the Bible nor do the verses quoted account for twenty-five percent (25%) or more of the total text of the work in which they are quoted. Permission requests that exceed the above guidelines must be directed to and approved in writing by Biblica, Inc.®, 1820 Jet Stream Drive, Colorado Springs, CO 80921, USA. Biblica.com

When  quotations  from  the  HOLY BIBLE, NEW INTERNATIONAL VERSION ® (ANGLICISED), NIV®  text  are  used  by  a  local  church in non-saleable media such as church bulletins, orders of service, posters, overhead transparencies,  or  similar  materials,  a  complete  copyright  notice  is  not  required,  but  the  initials (NIV)  must  appear  at  the  end  of  each  quotation.";

        private const string copyrightNoticeFullLink = "Permission Notice";

        private const string copyrightNoticeShort = "HOLY BIBLE, NEW INTERNATIONAL VERSION® (ANGLICISED), NIV® Copyright © 1979, 1984, 2011 by Biblica, Inc.®  Used by permission. All rights reserved worldwide.";

        private const string trademarkNotice = @"(EU) “New International Version” is a trademark registered in the Office for Harmonization in the Internal Market (OHIM) by Biblica, Inc.®  Used with permission.
(UK) “NIV” is a trademark registered in the UK Intellectual Property Office by Biblica, Inc.®  Used with permission.
(USA) “New International Version” and “NIV” are trademarks registered in the United States Patent and Trademark Office by Biblica, Inc.®  Used with permission.";

        public string LongName
        {
            get
            {
                return "New International Version (Anglicised)";
            }
        }

        public string ShortName
        {
            get
            {
                return "ANIV";
            }
        }

        public string PurchaseLink
        {
            get
            {
                return "https://store.example/product/niv-bible-plugin-uk/";
            }
        }

        public IEnumerable<DisplayStatement> GetStatements()
        {
            return new List<DisplayStatement>()
            {
                new DisplayStatement(pluginID, copyrightNoticeShort, false, true, true),
                new DisplayStatement(pluginID, copyrightNoticeFull,  true, false, false, copyrightNoticeFullLink, true, true),
                new DisplayStatement(pluginID, trademarkNotice, false, true, true)
            };
        }

        public Bible GetBible()
        {
            // RijndaelManaged keeps its defaults of a 128-bit block, CBC mode and PKCS7 padding,
            // so the resource must have been encrypted with those settings, this key and iv.
            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.Key = Encoding.ASCII.GetBytes("BIBLE_RESOURCE_KEY_PLACEHOLDER__");
            // iv is declared at the end of the class, but as an instance field initializer it is
            // set before any method runs. Its 16 bytes match the 128-bit block, and assigning an
            // IV of any other length throws.
            rijndael.IV = iv;
                
            return Converter.FromPluginBible(
                    Serializer.Deserialize<PluginBible>(
                        new CryptoStream(System.Windows.Application.GetResourceStream(new Uri("DrareRa.Bibles;component/aniv.bib", UriKind.Relative)).Stream,
                        rijndael.CreateDecryptor(),
                        CryptoStreamMode.Read)));
        }

        readonly byte[] iv = { 0x4D, 0xba, 0x76, 0xc0, 0xc0, 0x01, 0xfd, 0xea, 0x87, 0x4f, 0x59, 0x68, 0xe4, 0x51, 0xeb, 0xba };
    }
}
