/*
 * Handles WPF dispatcher exceptions that are still unhandled. The handler does nothing while the
 * primary editor is force closing, or when the event carries no exception.
 */
using System;
using System.Windows;
using System.Windows.Threading;

using B3.AppKit;
using B3.ExceptionReportingKit;

namespace App.Catapult
{
	/// <summary>
	/// Interaction logic for WpfApp.xaml
	/// </summary>
	public partial class WpfApp : System.Windows.Application
	{
		private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			if (!e.Handled)
			{
				if ((B3.AppKit.Application.Shared != null) && (B3.AppKit.Application.Shared.PrimaryEditor != null) && B3.AppKit.Application.Shared.PrimaryEditor.IsForceClosing)
				{
					return;
				}

				Exception ex = e.Exception;
				if (ex == null)
				{
					return;
				}
				if ((B3.AppKit.Application.Shared != null) && (B3.AppKit.Application.Shared.ExceptionController != null))
				{
					B3.AppKit.Application.Shared.ExceptionController.ReportException(B3.AppKit.Application.Shared.PrimaryEditor, ex);
					// Handled is set only when an exception controller exists; otherwise the
					// exception stays unhandled and WPF's default behaviour applies.
					e.Handled = true;
				}
			}			
		}
	}
}
