/*
 * Describes the New International Version plugin in the same shape as the other purchasable
 * translations: names, a store link, three legal statements, and a loader. GetBible decrypts an
 * embedded resource, deserializes a PluginBible from it with protobuf-net and converts that into a
 * Bible. Unlike the other loaders, it then forces the result's short name and ID to "NIV", so
 * neither depends on the ShortName stored in the resource.
 */
using DrareRa.DataStructures.Database;
using DrareRa.PluginAPI;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DrareRa.Bibles
{
    public class NIVBible : MarshalByRefObject, IPurchasableBible
    {
        /// <summary>
        /// GroupID for all three statements below. The value exceeds Int32.MaxValue, so it needs
        /// the long type.
        /// </summary>
        private const long pluginID = 7923800424;

        private const string copyrightNoticeFull = @"The HOLY BIBLE, NEW INTERNATIONAL VERSION ®, NIV® text  may  be  quoted  in  any  form  (written,  visual,  electronic or audio), up to and inclusive of five hundred (500) verses without the express written  permission  of  the  publisher,  providing  the  verses  quoted  do  not  amount  to  a  complete book of the Bible nor do the verses quoted account for twenty-five percent (25%) or more of the total text of the work in which they are quoted. Permission requests that exceed the above guidelines must be directed to and approved in writing by Biblica, Inc.®, 1820 Jet Stream Drive, Colorado Springs, CO 80921, USA. Biblica.com

When  quotations  from  the  HOLY BIBLE, NEW INTERNATIONAL VERSION ®, NIV®  text  are  used  by  a  local  church in non-saleable media such as church bulletins, orders of service, posters, overhead transparencies,  or  similar  materials,  a  complete  copyright  notice  is  not  required,  but  the  initials (NIV)  must  appear  at  the  end  of  each  quotation.";

        /// <summary>
        /// Label for the link that the second statement shows in the about box and at startup.
        /// </summary>
        private const string copyrightNoticeFullLink = "Full Copyright Notice";

        private const string copyrightNoticeShort = "HOLY BIBLE, NEW INTERNATIONAL VERSION ®, NIV® Copyright © 1973, 1978, 1984, 2011 by Biblica, Inc.®  Used by permission. All rights reserved worldwide.";

        private const string trademarkNotice = @"(EU) “New International Version” is a trademark registered in the Office for Harmonization in the Internal Market (OHIM) by Biblica, Inc.®  Used with permission.
(UK) “NIV” is a trademark registered in the UK Intellectual Property Office by Biblica, Inc.®  Used with permission.
(USA) “New International Version” and “NIV” are trademarks registered in the United States Patent and Trademark Office by Biblica, Inc.®  Used with permission.";

        public string LongName
        {
            get
            {
                return "New International Version";
            }
        }

        public string ShortName
        {
            get
            {
                return "NIV";
            }
        }

        public string PurchaseLink
        {
            get
            {
                return "https://store.example/product/niv-bible-plugin/";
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
            // RijndaelManaged's defaults of a 128-bit block, CBC mode and PKCS7 padding stay in
            // effect, so niv.bib must have been encrypted with those settings, this key and iv.
            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.Key = Encoding.ASCII.GetBytes("BIBLE_RESOURCE_KEY_PLACEHOLDER__");
            // iv is declared at the end of the class, but as an instance field initializer it is
            // set before any method runs. Its 16 bytes match the default block size, which the IV
            // setter requires.
            rijndael.IV = iv;

            Bible nivBible;
            // The CryptoStream decrypts only as protobuf-net pulls bytes from it, so the whole
            // resource is read and decrypted before the conversion runs.
            nivBible = Converter.FromPluginBible(
                    Serializer.Deserialize<PluginBible>(
                        new CryptoStream(System.Windows.Application.GetResourceStream(new Uri("DrareRa.Bibles;component/niv.bib", UriKind.Relative)).Stream,
                        rijndael.CreateDecryptor(),
                        CryptoStreamMode.Read)));

            // Converter.FromPluginBible copied the short name and ID from the resource's
            // ShortName. Both are overwritten here, so this Bible is identified as "NIV" whatever
            // that stored value was.
            nivBible.SetShortName("NIV");

            nivBible.ID = "NIV";

            return nivBible;
        }

        readonly byte[] iv = { 0x59, 0x02, 0x39, 0x39, 0xA1, 0x99, 0xC7, 0x5D, 0xA7, 0x7D, 0xD8, 0x01, 0x1F, 0xC8, 0x83, 0x5F };
    }
}
