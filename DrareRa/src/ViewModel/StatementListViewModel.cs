/*
 * Arranges display statements and links into blocks keyed by their GroupID, with block headers
 * looked up in a dictionary. SetStatements passes each statement and then each link through
 * getAssociatedGroup. That method reuses an existing block with the same ID or creates and appends
 * one. The parameterless constructor fills sample blocks only in design mode. OpenDetailCommand
 * shows a text in a message box through the dialog service.
 */
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using System.Linq;
using DrareRa.Bibles;
using DrareRa.Dialogs;

namespace DrareRa.ViewModel
{
    public class StatementListViewModel : BaseViewModel
    {
        #region ViewModel Classes

        // Represents a statement group block, with optional header text and links
        public class StatementGroupVM
        {
            /// <summary>
            /// -1 is the default ID. getAssociatedGroup always sets the ID from the statement, and
            /// the design samples set 0 or 1.
            /// </summary>
            public long ID { get; set; } = -1;
            public bool Collapsible { get; set; } = true;
            public string Header { get; set; } = ""; // Could be a statement bible verse ref or a copyright organization
            public List<string> Statements { get; set; } = new List<string>();
            public List<LinkVM> Links { get; set; } = new List<LinkVM>();
        }

        // Represents links
        public class LinkVM
        {
            public string Text { get; set; } = "";
            public string LinkText { get; set; } = "";
        }
        #endregion

        /// <summary>
        /// SetStatements never clears this list, so a second call appends to any blocks whose IDs
        /// match and adds new blocks after them.
        /// </summary>
        public List<StatementGroupVM> StatementGroups { get; private set; } = new List<StatementGroupVM>();

        public StatementListViewModel()
        {
            if(IsInDesignMode)
            {
                // This is wrapped in an if statement because the parameterless constructor can only appropriately run within a designer

                // An example of a statement with no associated block
                StatementGroups.Add(new StatementGroupVM()
                {
                    ID = 0,
                    Statements=
                    {
                        "DrareRa Copyright Example Ministry"
                    },

                });

                // An example of a block with header and a sub-statement 
                StatementGroups.Add(new StatementGroupVM()
                {
                    ID = 1,
                    Header = "NIV",
                    Collapsible = false,
                    Statements =
                    {
                        "NIV Copyright"
                    },
                    Links = new List<LinkVM>()
                    {
                        new LinkVM
                        {
                            Text = "Some text",
                            LinkText = "Full Copyright Notice",
                        }
                    }
                });

                // An example of Links
                StatementGroups.Add(new StatementGroupVM()
                {
                    ID = 1,
                    Header = "ESV",
                    Statements =
                    {
                        "ESV Copyright Crossway",
                        "ESV Trademark Crossway",
                    },
                    Links = new List<LinkVM>()
                    {
                        new LinkVM
                        {
                            Text = "Some text",
                            LinkText = "Link to Permission", 
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Statements are grouped before links, so blocks appear in order of first use among
        /// statements, then links. For example, statements in groups 2 and 0 plus a link in group 5
        /// give blocks in the order 2, 0, 5.
        /// </summary>
        public void SetStatements(Dictionary<long, string> headers, List<DisplayStatement> statements, List<DisplayStatement> links, bool collapsible=true)
        {

            foreach (var statement in statements)
            {
                var group = getAssociatedGroup(statement, headers,collapsible);
                group.Statements.Add(statement.Text);
            }

            foreach (var link in links)
            {
                var group = getAssociatedGroup(link, headers, collapsible);
                group.Links.Add(new LinkVM
                {
                    Text = link.Text,
                    LinkText = link.LinkText
                });
            }


        }

        StatementGroupVM getAssociatedGroup(DisplayStatement statement,Dictionary<long, string> headers, bool collapsible)
        {
            // Linear search by ID, so each GroupID maps to at most one block created here.
            var group = StatementGroups.FirstOrDefault(grp => grp.ID == statement.GroupID);

            if (group == null)
            {
                group = new StatementGroupVM { ID = statement.GroupID };

                // A group with no entry in headers keeps the empty default header.
                if (headers.ContainsKey(statement.GroupID))
                {
                    group.Header = headers[statement.GroupID];
                }
                
                // Group 0 keeps the default Collapsible of true whatever the argument; every other
                // new group takes the caller's value.
                if (group.ID != 0)
                {
                    group.Collapsible = collapsible;
                }

                StatementGroups.Add(group);
            }
            return group;

        }

        RelayCommand<string> openDetailCommand;
        public RelayCommand<string> OpenDetailCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                return openDetailCommand ?? (openDetailCommand =
                    new RelayCommand<string>(text =>
                    {
                        ViewModelLocator.DialogService.ShowMessageBox(text, "Detailed Information", MessageBoxButtons.OK, MessageBoxImage.None);
                    }));
            }
        }
    }
}
