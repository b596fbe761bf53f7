/*
 * Describes the English Standard Version plugin: its names, store link, four legal statements with
 * their display targets, and the loading of its text. GetBible reads an embedded WPF resource
 * through a CryptoStream that decrypts with Rijndael. protobuf-net then deserializes a PluginBible
 * from that stream, and Converter.FromPluginBible converts it into the application's Bible. As a
 * MarshalByRefObject the instance is used by reference across AppDomains, while the returned
 * DisplayStatement objects, being [Serializable], are copied.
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
    public class ESVBible : MarshalByRefObject, IPurchasableBible
    {
        /// <summary>
        /// Must be exactly 16 bytes to match Rijndael's default 128-bit block. GetBible assigns it
        /// as the IV, and any other length makes that assignment throw.
        /// </summary>
        private readonly byte[] iv = { 0xE9, 0x30, 0x8A, 0x7A, 0x93, 0x2F, 0x8D, 0x38, 0xB5, 0x5C, 0x39, 0x2D, 0xDF, 0x32, 0x50, 0x38 };

        /// <summary>
        /// Used as the GroupID of every statement this class returns.
        /// </summary>
        private const long pluginID = 1423913393;

        private const string permissionNotice = @"The ESV text may be quoted (in written, visual, or electronic form) up to and inclusive of five hundred (500) verses without express written permission of the publisher, providing that the verses quoted do not amount to a complete book of the Bible nor do the verses quoted account for 50 percent or more of the total text of the work in which they are quoted.
The ESV text may be quoted for audio use (audio cassettes, CD’s, audio television) up to two hundred fifty (250) verses without express written permission of the publisher providing that the verses quoted do not amount to a complete book of the Bible nor do the verses quoted account for 50% or more the total text of the work in which they are quoted.
Notice of copyright must appear as follows on the title page or copyright page of printed works quoting from the ESV, or in a corresponding location when the ESV is quoted in other media:
“Scripture quotations are from the Holy Bible, English Standard Version, copyright © 2001 by Crossway Bibles, a publishing ministry of Good News Publishers. Used by permission. All rights reserved.”
When more than one translation is quoted in printed works or another media, the foregoing notice of copyright should begin as follows:
“Unless Otherwise indicated, all Scriptures are from … [etc.]”, or,
“Scripture quotations marked ESV are from . . . [etc.].”
The “ESV” and “English Standard Version” are registered trademarks of Good News Publishers. Use of either trademark beyond the use described in this Permission Notice requires the permission of Good News Publishers.
When quotations from the ESV text are used in non-saleable media, such as church bulletins, orders of services, posters, transparencies, or similar media, a complete copyright notice is not required, but the initials (ESV) must appear at the end of a quotation.
Publication of any commentary or other Biblical reference work produced for commercial sale that uses the English Standard Version must include written permission for the use of the ESV text.
Permission requests that exceed the above guidelines must be directed to: Good News Publishers, Attn: Bible Rights, 1300 Crescent Street, Wheaton, Ill. 60187.
Permission requests for use within the UK and EU that exceed the above guidelines must be directed to: HarperCollins Religious, 77-85 Fulham Palace Road, Hammersmith, London, W6 8JB, England.";

        /// <summary>
        /// Replaces the default "Link" label when passed to the eight-argument DisplayStatement
        /// constructor for the permission notice.
        /// </summary>
        private const string permissionNoticeLink = "Permission Notice";

        private const string copyrightNoticeShort = "The Holy Bible, English Standard Version ©2001 Crossway Bibles, a publishing ministry of Good News Publishers. All rights reserved.";

        private const string copyrightNoticeFull = @"This publication contains The Holy Bible, English Standard Version®, copyright © 2001 by Crossway Bibles, a publishing ministry of Good News Publishers. ESV Text Edition: 2007. The ESV® text has been reproduced in cooperation with and by permission of Good News Publishers. Unauthorized reproduction of this publication is prohibited.
The Holy Bible, English Standard Version (ESV) is adapted from the Revised Standard Version of the Bible, copyright Division of Christian Education of the National Council of the Churches of Christ in the U.S.A. All rights reserved.";

        private const string copyrightNoticeFullLink = "Full Copyright Notice";

        private const string trademarkNotice = @"English Standard Version, ESV, and the ESV logo are registered trademarks of Good News Publishers. Used by permission.";

        public string LongName
        {
            get
            {
                return "English Standard Version";
            }
        }

        public string ShortName
        {
            get
            {
                return "ESV";
            }
        }

        public string PurchaseLink
        {
            get
            {
                return "https://store.example/product/esv-bible-plugin/";
            }
        }

        public IEnumerable<DisplayStatement> GetStatements()
        {
            return new List<DisplayStatement>()
            {
                new DisplayStatement(pluginID, permissionNotice, true, false, false, permissionNoticeLink, true, true),
                new DisplayStatement(pluginID, copyrightNoticeShort, false, true, true),
                new DisplayStatement(pluginID, copyrightNoticeFull, false, false, false, copyrightNoticeFullLink, true, true),
                new DisplayStatement(pluginID, trademarkNotice, false, true, true)
            };
        }

        public Bible GetBible()
        {
            // RijndaelManaged keeps its defaults of CBC mode and PKCS7 padding, so the resource
            // must have been encrypted with those settings, this key and iv.
            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.Key = Encoding.ASCII.GetBytes("BIBLE_RESOURCE_KEY_PLACEHOLDER__");
            rijndael.IV = iv;

            // Decryption happens lazily: the CryptoStream decrypts only as Deserialize pulls bytes
            // from it, and the conversion runs once the whole PluginBible has been read.
            return Converter.FromPluginBible(
                    Serializer.Deserialize<PluginBible>(
                        new CryptoStream(System.Windows.Application.GetResourceStream(new Uri("DrareRa.Bibles;component/esv.bib", UriKind.Relative)).Stream,
                        rijndael.CreateDecryptor(),
                        CryptoStreamMode.Read)));
        }
    }
}
