/*
 * Keeps this form's saved report choice valid, lets a file path be dropped onto the file selector
 * box, forwards a menu command to the award options button and opens the cup callsign settings
 * dialog. The drag, drop and dialog handlers log any exception instead of letting it escape.
 */
using AdifUtilities;
using ControlLibrary;
using QuavaVan.FistsActivities;
using QuavaVan.FistsAwards;
using QuavaVan.Properties;
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Web.Services.Protocols;
using System.Windows;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace QuavaVan
{
	public partial class FISTSLogConv : Form
	{
		/// <summary>
		/// Resets the saved report type to 0 when it matches none of the given buttons' values, so
		/// a stored choice missing from this release is not kept.
		/// </summary>
		private void SetDefaultReportButton(ReportButton[] buttonsAtThisRelease)
		{
			bool flag = false;
			foreach (ReportButton reportButton in buttonsAtThisRelease)
			{
				if (this.settings.reportType == (int)reportButton)
				{
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				this.settings.reportType = 0;
			}
		}

		private void TsmiFistsAwardsListQrpOptions_Click(object sender, EventArgs e)
		{
			this.btnAwardOptions.PerformClick();
		}

		private void FileSelectorBox1_DragEnter(object sender, DragEventArgs e)
		{
			try
			{
				// Copy is offered only for file lists or text, the two formats the drop handler
				// reads.
				if (e.Data.GetData(DataFormats.FileDrop) != null || e.Data.GetData(DataFormats.Text) != null)
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
			catch (Exception ex)
			{
				Logger.Log2(ex);
			}
		}

		private void FileSelectorBox1_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				// A dropped file list wins, and only its first file is used; otherwise dropped
				// text is taken as the path.
				Array array = (Array)e.Data.GetData(DataFormats.FileDrop, false);
				if (array != null && array.Length >= 1)
				{
					this.fileSelectorBox1.FileName = ((string[])array)[0];
				}
				else
				{
					string text = (string)e.Data.GetData(DataFormats.Text, false);
					if (!string.IsNullOrEmpty(text))
					{
						this.fileSelectorBox1.FileName = text;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log2(ex);
			}
		}

		private void BtnChadburnCupSettings_Click(object sender, EventArgs e)
		{
			try
			{
				using (ChadburnCupCallsignDetails chadburnCupCallsignDetails = new ChadburnCupCallsignDetails())
				{
					chadburnCupCallsignDetails.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
