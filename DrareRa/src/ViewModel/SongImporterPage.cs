/*
 * Enumerates the pages of the song importer: Type, Files and Import.
 */
using System;
using DrareRa.Model;
using System.Windows.Threading;
using System.Diagnostics.CodeAnalysis;
using DrareRa.Dialogs;
using Microsoft.Win32;

namespace DrareRa.ViewModel
{
    public enum SongImporterPage
    {
        Type,
        Files,
        Import
    }
}
