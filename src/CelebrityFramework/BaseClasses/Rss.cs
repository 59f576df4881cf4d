/*
 * Parses RSS XML text into an array of RssEntry records, keeping at most the entry count given to
 * the constructor. Parse walks each channel item and copies its title, link, publication date and
 * description. It gathers image URLs from img tags inside the description and from media:content
 * url attributes, and turns the title and description into plain text through RemoveExtraStrings.
 * RssEntry is a read-only holder for those strings plus one Texture slot per image URL. Both
 * classes are marked serializable, with private fields under SerializeField, so Unity can store
 * parsed entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;
using System;

namespace CelebrityFramework.BaseClasses
{
    [System.Serializable]
    public class Rss
    {
        /// <summary>
        /// Set only when Parse finishes. IsInitialized also needs _entries, which stays null when a
        /// feed with no items is the first one parsed, so that case still reports false.
        /// </summary>
        private bool _initialized = false;
        private int _maxEntriesToShow = 999999;

        [SerializeField]
        private Rss.RssEntry[] _entries;

        /// <summary>
        /// maxEntries caps how many items Parse keeps, and it always replaces the field's initial
        /// value.
        /// </summary>
        public Rss(int maxEntries)
        {
            _maxEntriesToShow = maxEntries;
        }

        public bool IsInitialized
        {
            get { return _initialized && _entries != null; }
        }
        public Rss.RssEntry[] Entries
        {
            get { return _entries; }
        }

        public void Parse(string xmlText)
        {
            XmlDocument xmld = new XmlDocument();
            // With no resolver, external resources the document refers to, such as a DTD, are not
            // fetched while loading.
            xmld.XmlResolver = null;
            // Malformed XML throws here, before any field has changed.
            xmld.LoadXml(xmlText);

            bool rssNodePresent = (xmld.SelectNodes("/rss").Count > 0);

            // Without an rss root the call returns and leaves all state as it was.
            if (!rssNodePresent)
            {
                return;
            }

            XmlNodeList itemList = xmld.SelectNodes("/rss/channel/item");
            if (itemList.Count == 0)
            {
                _initialized = true;
                return;
            }

            // Example: a cap of 5 with 12 items gives a 5-slot array, and a cap of 5 with 3 items
            // gives 3 slots.
            int numOfEntriesToTake = Mathf.Min(_maxEntriesToShow, itemList.Count);

            _entries = new Rss.RssEntry[numOfEntriesToTake];

           
			int entryCounter = 0;
            foreach (XmlNode xNode in itemList)
            {
                // Stops once every slot is filled. Skipped items don't use a slot, so later items
                // fill the slots.
                if (entryCounter >= _entries.Length)
                {
                    break;
                }

                // Items without child nodes are skipped, and Entries is trimmed to the entries read.
                if (!xNode.HasChildNodes)
                {
                    continue;
                }

                string newTitle = string.Empty;
                string newRawDescription = string.Empty;
                string newPlainTextDescription = string.Empty;
                string newLink = string.Empty;
                string newExactDate = string.Empty;

                List<string> imgUrlSet = new List<string>();


                foreach (XmlNode node in xNode.ChildNodes)
                {
                    // Value of the first child: the text of a text or CDATA node, or null when the
                    // element is empty or starts with a child element.
                    string innerText = node.FirstChild != null ? node.FirstChild.Value : null;

                    switch (node.Name)
                    {
                        case "title":
                            newTitle = RemoveExtraStrings(innerText);
                            break;
                        case "link":
                            newLink = innerText;
                            break;
                        case "pubDate":
                            newExactDate = innerText;

                            // Strips a CDATA marker left as literal text, so "<![CDATA[abc]]>"
                            // becomes "abc"; every "]]>" in the text is removed, not only the
                            // last.
                            if (newExactDate != null && newExactDate.StartsWith("<![CDATA["))
                            {
                                newExactDate = newExactDate.Substring("<![CDATA[".Length);
                                newExactDate = newExactDate.Replace("]]>", string.Empty);
                            }
                            break;
                        case "description":
                            newRawDescription = innerText;
                            // Image URLs are taken from the raw HTML before RemoveExtraStrings
                            // strips the tags that hold them.
                            imgUrlSet.AddRange(GetImageLinks(newRawDescription));
                            newPlainTextDescription = RemoveExtraStrings(newRawDescription);
                            break;
                        case "media:content":

                            // media:content URLs are appended after any URLs already collected for
                            // this item, in child order.
                            if (node.Attributes.Count > 0)
                            {
                                XmlNode mediaNode = node.Attributes.GetNamedItem("url");
                                if (mediaNode != null)
                                {
                                    imgUrlSet.Add(mediaNode.Value);
                                }
                            }

                            break;
                    }
                }

                // Link and date are stored as read, null if their element was empty, and the
                // concise date is always empty.
                _entries[entryCounter] = new Rss.RssEntry(newTitle, newRawDescription, newPlainTextDescription, newLink, imgUrlSet.ToArray(), newExactDate, string.Empty);

                entryCounter++;
            }       
            
            System.Array.Resize(ref _entries, entryCounter);
            _initialized = true;
        }

        /// <summary>
        /// Turns an HTML fragment into plain text in fixed stages: line-break tags become newlines,
        /// comments and all other tags are removed, a fixed list of entities is decoded, then
        /// whitespace is trimmed and collapsed. Null or empty input gives an empty string.
        /// </summary>
        private string RemoveExtraStrings(string pRaw)
        {

            if (pRaw == null || pRaw.Length == 0)
            {
                return string.Empty;
            }

            // Only bare br and p tags match; a p tag with attributes is removed later as an
            // ordinary tag and adds no line break. Example: "a<br/>b<p>c" becomes "a\nb\n\nc".
            pRaw = Regex.Replace(pRaw, @"<\s*br\s*>", "\n");
            pRaw = Regex.Replace(pRaw, @"<\s*br\s*/\s*>", "\n");
            pRaw = Regex.Replace(pRaw, @"<\s*p\s*>", "\n\n");


            // The pattern is lazy, so each comment is removed up to its own "-->".
            pRaw = string.Join(string.Empty, Regex.Split(pRaw, @"<!--[\S\s]+?-->"));
            // Splitting on a pattern and joining the pieces with nothing deletes every match;
            // self-closing tags, closing tags and then any other tags are removed in that order.
            pRaw = string.Join(string.Empty, Regex.Split(pRaw, @"<[^<>]*/>"));
            pRaw = string.Join(string.Empty, Regex.Split(pRaw, @"</[^<>]*>"));
            pRaw = string.Join(string.Empty, Regex.Split(pRaw, @"<[^<>]*>"));
            
            // Entities are decoded after the tags are stripped, so "&lt;b&gt;" survives as the
            // literal text "<b>".
            pRaw = pRaw.Replace("&mdash;", "—");
            pRaw = pRaw.Replace("&#8211;", "-");
            pRaw = pRaw.Replace("&quot;", "\"");
            pRaw = pRaw.Replace("&#8220;", "“");
            pRaw = pRaw.Replace("&#8221;", "”");
            pRaw = pRaw.Replace("&#8217;", "’");
            // This runs after the &#8217; step, so "&#8217;" ends up as a plain apostrophe.
            pRaw = pRaw.Replace("’", "'");
            // Entities outside this list, such as &amp;, are left in the text.
            pRaw = pRaw.Replace("&nbsp;", " ");
            pRaw = pRaw.Replace("&raquo;", "»");
            pRaw = pRaw.Replace("&#8230;", "…");
            pRaw = pRaw.Replace("&gt;", ">");
            pRaw = pRaw.Replace("&lt;", "<");

            // Leading and trailing whitespace is removed first. Runs of spaces and tabs then
            // become one space, and runs of two or more line breaks become one blank line, e.g.
            // "a\n\n\n\nb" becomes "a\n\nb".
            pRaw = Regex.Replace(pRaw, @"^\s+", string.Empty);
            pRaw = Regex.Replace(pRaw, @"\s+$", string.Empty);
            pRaw = Regex.Replace(pRaw, @"[\t\v ]+", " ");
            pRaw = Regex.Replace(pRaw, @"([\r\n|\n]{2,})", "\n\n");
            return pRaw;
        }
        
        /// <summary>
        /// Returns the src values of img tags in the HTML, or an empty array for null or empty
        /// input. Example: '&lt;img src="a.jpg" alt="x"/&gt;' greedily matches src="a.jpg" alt="x",
        /// and the text between its first two quotes, a.jpg, is kept. The dot in these patterns
        /// does not cross a newline, so each match lies within one line.
        /// </summary>
        private string[] GetImageLinks(string pXML)
        {
            List<string> imgUrls = new List<string>();

            if (pXML != null && pXML.Length > 0)
            {
                foreach (Match m in Regex.Matches(pXML, "<img.*/>"))
                {
                    foreach (Match m2 in Regex.Matches(m.Value, "src=\".*\""))
                    {
                        string s = m2.Value;
                        int i = s.IndexOf("\"");
                        s = s.Substring(i + 1);
                        i = s.IndexOf("\"");
                        s = s.Substring(0, i);
                        imgUrls.Add(s);
                    }
                }
            }
            return imgUrls.ToArray();
        }


        /// <summary>
        /// Holds one parsed item; its values are fixed at construction and exposed through
        /// read-only properties.
        /// </summary>
        [System.Serializable]
        public class RssEntry
        {

            [SerializeField]
            private string _title;

            [SerializeField]
            private string _rawDescription;

			[SerializeField]
            private string _plainTextDescription;
            
            [SerializeField]
            private string _link;

            [SerializeField]
            private string[] _imageUrls;

            [SerializeField]
            private string _exactDate;

            [SerializeField]
            private string _conciseDate;



            /// <summary>
            /// imgUrls must not be null, because its length sizes _loadedImgs; Parse always passes
            /// an array, possibly an empty one.
            /// </summary>
            public RssEntry(string newTitle, string newRawDesc, string newTextDesc, string newLink, string[] imgUrls, string newEDate, string newCDate)
            {
                _title = newTitle;
                _rawDescription = newRawDesc;
                _plainTextDescription = newTextDesc;
                _link = newLink;
                _imageUrls = imgUrls;
                _exactDate = newEDate;
                _conciseDate = newCDate;
                _loadedImgs = new Texture[imgUrls.Length];
            }

            public string Title
            {
                get { return _title; }
            }
            public string RawDescription
            {
                get { return _rawDescription; }
            }
            public string PlainTextDescription
            {
                get { return _plainTextDescription; }
            }
            public string Link
            {
                get { return _link; }
            }
            public string[] ImageUrls
            {
                get { return _imageUrls; }
            }
            public string ExactDate
            {
                get { return _exactDate; }
            }
            public string ConciseDate
            {
                get { return _conciseDate; }
            }

            /// <summary>
            /// One slot per image URL, at the same index as in ImageUrls; every slot starts null.
            /// </summary>
            public Texture[] _loadedImgs;
        }
    }
}
