/*
 * Enumerates the pages of the bible importer, Files and Import.
 */
using DrareRa.Model;
using System.Windows.Threading;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Win32;

namespace DrareRa.ViewModel
{
    public enum BibleImporterPage
    {
        Files,
        Import
    }
}
