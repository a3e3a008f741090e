/*
 * Receives critical errors from ExTrace with an owning WPF window, after the version and serial
 * number are set.
 */
using System;
using System.Windows;

namespace BralaNex.Diagnostics
{
    public interface ICriticalErrorDialog
    {
        string SerialNumber { get; set; }
        string ProductVersion { get; set; }
        void ShowException(string title, Exception err, Window owner);
    }
}
