/*
 * Supplies the about box with the app version and a statement list built from the shared model's
 * statements that are flagged for display or linking there.
 */
using CommunityToolkit.Mvvm.Input;
using DrareRa.Core.Utilities;
using System.Linq;


namespace DrareRa.ViewModel;

public class AboutBoxViewModel : BaseViewModel
{
    public string Version { get { return DrareRaApp.CurrentVersion; } }

    public AboutBoxViewModel() : base()
    {
        // Underscores mark access keys in WPF labels, so they are stripped to form a plain window
        // title.
        DisplayName = Languages.BasicView.View_TlBar_About.Replace("_", "") + " DrareRa";

        // Link to our compiled statement list for special display on the about box:
        StatementListVM = new();
        // Passes the group headers, then two filtered subsets of the same statements.
        StatementListVM.SetStatements(DrareRaApp.Model.StatementGroupHeaders,
            DrareRaApp.Model.Statements.Where(statement => statement.DisplayInAboutBox).ToList(),
            DrareRaApp.Model.Statements.Where(statement => statement.DisplayLinkInAboutBox).ToList(),
            true);
    }

    public StatementListViewModel StatementListVM { get; set; }
}
