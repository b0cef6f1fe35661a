/*
 * Gathers the applicant's details for one FISTS award, checks them, and either writes the
 * generated application to a file or sends it through the public web service. The Load handler
 * pulls saved entries into the boxes; Save As and Submit both run ValidateAll, build a
 * FistsAwardApplication from the boxes and show its text as a preview. SaveSettings runs only
 * after a file is chosen or a submission succeeds. The callsign and memberNo fields are shared
 * state: the validation routines overwrite them, and the application is built from them
 * afterwards. The formClosing flag stops per-control validation while the form is closing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

using QuavaVan.FistsAwards;

namespace QuavaVan
{
	/// <summary>
	/// Form that creates an application to claim a FISTS award and submits it to the Awards Manager through the public web service.
	/// </summary>
	public partial class FistsAwardCreateApplication : Form
	{
		#region Private/Protected Variables

		/// <summary>
		/// The award being applied for, which supplies the file name template, web page, submit
		/// address, subject template and service parameters.
		/// </summary>
		protected FistsAward award;
		/// <summary>
		/// Starts as the constructor's callsign and is replaced with the typed callsign each time
		/// ValidateTxtCallsign passes.
		/// </summary>
		protected Callsign callsign;
		/// <summary>
		/// Member number to fall back on when the member box does not parse to a positive number;
		/// -1 means none, as set by ValidateTxtMemberNo for a blank or rejected entry.
		/// </summary>
		protected int memberNo;
		/// <summary>
		/// Copied from the Email radio button just before each application is built.
		/// </summary>
		protected bool awardByEmail;
		protected FISTSLogConv.SourceDetails sourceDetails;
		/// <summary>
		/// Stays null until the Load handler assigns it, so LoadSettings and SaveSettings work only
		/// after Load.
		/// </summary>
		private FistsAwardCreateApplicationSettings settings;
		/// <summary>
		/// Set by the Close button and FormClosing so that IsValidate returns false and focus
		/// changes stop raising validation errors.
		/// </summary>
		private bool formClosing = false;

		#endregion

		#region Private Routines: Constructors

		/// <summary>
		/// Parameterless constructor used by the public constructor to build the controls.
		/// </summary>
		protected FistsAwardCreateApplication() : base()
		{
			InitializeComponent();
		}

		#endregion

		#region Public Routines: Constructors

		/// <summary>
		/// The starting member number comes from the callsign, so a known member gets a fallback
		/// number even if the box stays blank.
		/// </summary>
		public FistsAwardCreateApplication( FistsAward award, Callsign callsign, FISTSLogConv.SourceDetails sourceDetails ) : this()
		{
			this.award = award;
			this.callsign = callsign;
			this.memberNo = callsign.FistsMemberNo;

			this.sourceDetails = sourceDetails;
		}

		#endregion

		#region Private/Protected Routines

		/// <summary>
		/// Fills the save dialog and the text boxes from stored settings; every step has its own
		/// try block, so one failing setting leaves the others in place.
		/// </summary>
		private void LoadSettings()
		{
			string folderName = "";
			string fileName = "";
			string defaultExt = "tsv";
			try
			{
				// A stored path is used only if that file still exists; its folder and extension
				// become the dialog's defaults.
				string applicationFileName = settings.applicationFile;
				if ( !string.IsNullOrEmpty( applicationFileName ) )
				{
					if ( File.Exists( applicationFileName ) )
					{
						folderName = Path.GetDirectoryName( applicationFileName );
						fileName = applicationFileName;
						// For example a stored path ending in ".TSV" gives "tsv".
						defaultExt = Path.GetExtension( applicationFileName ).Replace( ".", "" ).ToLowerInvariant();
					}
				}
			}
			catch
			{
				// ignore
			}
			// With no usable stored file, the folder falls back to the user's documents folder
			// with a txt extension.
			try
			{
				if ( fileName == "" )
				{
					folderName = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
					fileName = folderName + "\\FISTS award application.txt";
					defaultExt = "txt";
				}
			}
			catch
			{
				// ignore
			}
			// The dialog's file name is the award's entry file name template, with at most one
			// placeholder filled in according to the award group.
			fileName = award.EntryFileName;
			// For example PointsRequired 3000000 and PointsIncrement 1000000 put "3" in place of
			// {million}; band groups use the first entry of Bands.
			if ( award.GroupId == FistsAwardGroup.GroupId.Millionaire )
				fileName = fileName.Replace( "{million}", ( award.PointsRequired / award.PointsIncrement ).ToString() );
			else if ( award.GroupId == FistsAwardGroup.GroupId.DownUnderPrestige )
				fileName = fileName.Replace( "{pointsrequired}", award.PointsRequired.ToString() );
			else if ( award.GroupId == FistsAwardGroup.GroupId.RagChewersBand || award.GroupId == FistsAwardGroup.GroupId.UsaWorkedAllStatesBand || award.GroupId == FistsAwardGroup.GroupId.Spectrum )
				fileName = fileName.Replace( "{band}", award.Bands[0] );
			try
			{
				this.saveFileDialog.Title = "Save FISTS Award Application";
				// The first filter matches the award's entry file format and the second shows all
				// files.
				this.saveFileDialog.Filter = ( award.EntryFileFormat == AwardEntryFileFormat.Csv ? "CSV files (*.csv)|*.csv|All files (*.*)|*.*" : "Text files (*.txt)|*.txt|All files (*.*)|*.*" );
				this.saveFileDialog.InitialDirectory = folderName;
				this.saveFileDialog.FileName = fileName;
				this.saveFileDialog.DefaultExt = defaultExt;
				// For example a stored ".tsv" file with a CSV award gives "tsv" against "csv", so
				// the All files filter is chosen.
				if ( defaultExt == ( award.EntryFileFormat == AwardEntryFileFormat.Csv ? "csv" : "txt" ) )
					this.saveFileDialog.FilterIndex = 1;
				else
					this.saveFileDialog.FilterIndex = 2;
			}
			catch
			{
				// ignore
			}
			try
			{
				// A stored callsign wins; the constructor's callsign is used only when nothing was
				// stored.
				this.txtCallsign.Text = settings.txtCallsign;
				if ( this.txtCallsign.Text.Length == 0 )
				{
					if ( this.callsign.ToString().Length != 0 )
						this.txtCallsign.Text = this.callsign.ToString();
				}
			}
			catch
			{
				// ignore
			}
			try
			{
				this.txtMemberNo.Text = settings.txtMemberNo;
				if ( this.txtMemberNo.Text.Length == 0 )
				{
					// The callsign's own number is offered only when the box still holds that
					// callsign, so a different stored callsign never receives it.
					if ( this.txtCallsign.Text == this.callsign.ToString() && this.memberNo > 0 )
						this.txtMemberNo.Text = this.memberNo.ToString();
				}
			}
			catch
			{
				// ignore
			}
			// Name, address and email are stored through SettingEncode, so they are read back
			// through SettingDecode.
			try
			{
				this.txtName.Text = Utilities.SettingDecode( settings.txtName );
			}
			catch
			{
				// ignore
			}
			try
			{
				this.txtPostalAddress.Text = Utilities.SettingDecode( settings.txtPostalAddress );
			}
			catch
			{
				// ignore
			}
			try
			{
				this.txtEmailAddress.Text = Utilities.SettingDecode( settings.txtEmailAddress );
				// The confirmation box is seeded with the same address so that
				// ValidateTxtEmailAddress passes without retyping.
				this.txtEmailAddressConfirm.Text = this.txtEmailAddress.Text;
			}
			catch
			{
				// ignore
			}
		}

		/// <summary>
		/// Stores the dialog's file name and the trimmed box contents, encoding the personal
		/// fields, then saves; each failure is swallowed so the rest still get stored.
		/// </summary>
		private void SaveSettings()
		{
			try
			{
				settings.applicationFile = this.saveFileDialog.FileName;
			}
			catch
			{
				// ignore
			}
			try
			{
				settings.txtCallsign = this.txtCallsign.Text.Trim();
			}
			catch
			{
				// ignore
			}
			try
			{
				settings.txtMemberNo = this.txtMemberNo.Text.Trim();
			}
			catch
			{
				// ignore
			}
			try
			{
				settings.txtName = Utilities.SettingEncode( this.txtName.Text.Trim() );
			}
			catch
			{
				// ignore
			}
			try
			{
				settings.txtPostalAddress = Utilities.SettingEncode( this.txtPostalAddress.Text.Trim() );
			}
			catch
			{
				// ignore
			}
			try
			{
				settings.txtEmailAddress = Utilities.SettingEncode( this.txtEmailAddress.Text.Trim() );
			}
			catch
			{
				// ignore
			}
			try
			{
				settings.Save();
			}
			catch
			{
				// ignore
			}
		}

		/// <summary>
		/// Settings must be assigned before LoadSettings, and the callsign box must be filled
		/// before the member check that chooses Email.
		/// </summary>
		private void FistsAwardCreateApplication_Load( object sender, EventArgs e )
		{
			if ( this.DesignMode )
				return;
			try
			{
				this.helpProvider.HelpNamespace = Utilities.HelpPath;
				this.settings = FistsAwardCreateApplicationSettings.Default;
				this.LoadSettings();
				// The rules link opens the award's web page and is moved to sit right after the
				// checkbox's text.
				this.lblInstructionsRules.Links[ 0 ].LinkData = this.award.WebUrl;
				this.lblInstructionsRules.Left = this.chkAgreeToRules.Right;
				this.toolTip.SetToolTip( this.lblInstructionsRules, "Go to the award's web page at " + this.award.WebUrl );
				Utilities.LinkLabelWorkaround( this.lblInstructionsRules, 0 );
				// Members whose chapter is not EU may not choose Post in ValidateRbSendAwardBy, so
				// Email is selected for them up front.
				if ( this.txtCallsign.Text.Length > 0 )
				{
					Callsign callsign = Callsign.GetCallsign( this.txtCallsign.Text.Trim() );
					if ( callsign.FistsMemberNo > 0 && callsign.FistsChapter != FistsLookup.Chapter.EU ) {
						this.rbSendAwardByEmail.Checked = true;
					}
				}
				// The displayed address drops the mailto: prefix and anything from the first '?',
				// while the link itself keeps the full SubmitToUrl.
				string emailTo = this.award.Group.SubmitToUrl;
				string emailToDisplay = emailTo.Replace( "mailto:", "" );
				int pos = emailToDisplay.IndexOf( '?' );
				if ( pos >= 0 )
					emailToDisplay = emailToDisplay.Substring( 0, pos );
				this.lblInstructionsEmail.Text = this.lblInstructionsEmail.Text.Replace( "{url}", emailToDisplay );
				// The link's start is fixed in the designer, so its length is reset to cover
				// exactly the substituted address.
				this.lblInstructionsEmail.Links[ 0 ].Length = emailToDisplay.Length;
				this.lblInstructionsEmail.Links[ 0 ].LinkData = emailTo;
				this.toolTip.SetToolTip( this.lblInstructionsEmail, "Send an email to " + emailToDisplay );
				// For example an endorsement whose title ends in " million sticker" becomes "Apply
				// for ... Million Endorsement".
				string title = string.Format( "Apply for {0} {1}", this.award.Title, ( this.award.AwardEndorsement ? "Endorsement" : "Award" ) );
				if ( title.Contains( " million sticker" ) )
					title = title.Replace( " million sticker", " Million" );
				this.Text = title;
				this.lblInstructionsTitle.Text = title;
				// Centres the title; a form 546 wide with a 136-wide label gives a left edge of
				// 205.
				this.lblInstructionsTitle.Left = ( this.Width - this.lblInstructionsTitle.Width ) / 2;
			}
			catch ( Exception ex )
			{
				Logger.Log2Box( ex );
			}
		}

		/// <summary>
		/// Nothing is shown or saved unless every field passes ValidateAll, which also refreshes
		/// the callsign field used for the application.
		/// </summary>
		private void btnSaveAs_Click( object sender, EventArgs e )
		{
			bool valid = ValidateAll();
			if ( valid )
			{
				try
				{
					// Settings are saved only when the user confirms a file name; a write failure
					// rethrown by SaveApplicationInFile lands in the message box below.
					DialogResult result = this.saveFileDialog.ShowDialog();
					if ( result == DialogResult.OK ) {
						SaveSettings();
						SaveApplicationInFile( this.saveFileDialog.FileName );
					}
				}
				catch ( Exception ex )
				{
					Logger.Log( "FistsAwardCreateApplication.btnSaveAs_Click", ex );
					MessageBox.Show( "Unable to save FISTS award application\r\n\r\n" + ex.Message, "Unable to save FISTS award application", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}
		}

		/// <summary>
		/// Builds the application text, shows it as a preview, then replaces the named file with it
		/// as UTF-8.
		/// </summary>
		private void SaveApplicationInFile( string fileName )
		{
			// A blank or non-numeric box parses to 0, so the memberNo field is used instead;
			// "1234" is used as 1234.
			int.TryParse( this.txtMemberNo.Text.Trim(), out int memberNo );
			this.awardByEmail = this.rbSendAwardByEmail.Checked;
			FistsAwardApplication award = new FistsAwardApplication( this.award, this.callsign, ( memberNo > 0 ? memberNo : this.memberNo ), this.txtName.Text.Trim(), this.txtPostalAddress.Text.Trim(), this.txtEmailAddress.Text.Trim(), awardByEmail, sourceDetails );
			string application = award.Create();
			this.txtApplication.Text = application;
			this.lblApplication.Visible = true;
			this.txtApplication.Visible = true;
			try
			{
				// A failed delete is only logged; the writer below opens the file to overwrite
				// anyway, and a failure there is logged and rethrown.
				File.Delete( fileName );
			}
			catch ( Exception ex )
			{
				Logger.Log( string.Format( "FistsAwardCreateApplication.saveApplicationInFile: Failed to delete file '{0}'", fileName ), ex );
			}
			try
			{
				using ( StreamWriter writer = new StreamWriter( fileName, false, Encoding.UTF8 ) )
				{
					writer.Write( application );
					writer.Close();
				}
			}
			catch ( Exception ex )
			{
				Logger.Log( string.Format( "FistsAwardCreateApplication.saveApplicationInFile: Failed to write to file '{0}'", fileName ), ex );
				throw;
			}
		}

		/// <summary>
		/// The flag is set before Close so that focus leaving the current box does not raise a
		/// validation error that keeps the form open.
		/// </summary>
		private void btnClose_Click( object sender, EventArgs e )
		{
			try
			{
				formClosing = true;
				this.Close();
			}
			catch ( Exception ex )
			{
				Logger.Log2Box( ex );
			}

		}

		/// <summary>
		/// Ctrl+A selects the whole preview text.
		/// </summary>
		private void txtApplication_KeyDown( object sender, KeyEventArgs e )
		{
			if ( e.Control && e.KeyCode == Keys.A )
			{
				try
				{
					( ( TextBox )sender ).SelectAll();
				}
				catch ( Exception ex )
				{
					Logger.Log( "FistsAwardCreateApplication.txtApplication_KeyDown", ex );
				}
			}
		}

		/// <summary>
		/// When a control's Validating has cancelled, WinForms starts closing with Cancel already
		/// set, so it is cleared here to let the form close.
		/// </summary>
		private void FistsAwardCreateApplication_FormClosing( object sender, FormClosingEventArgs e )
		{
			if ( this.DesignMode )
				return;
			e.Cancel = false;
			formClosing = true;
		}

		/// <summary>
		/// True when field validation should run: not while the Close button has focus and not
		/// while this form or the main form is closing.
		/// </summary>
		private bool IsValidate()
		{
			return !this.btnClose.Focused && !formClosing && !FISTSLogConv.formClosing;
		}

		private bool ValidateChkAgreeToRules( out string errorMessage )
		{
			bool valid = true;
			errorMessage = "";
			if ( !this.chkAgreeToRules.Checked )
			{
				errorMessage = "You must agree to the rules before submitting your award application";
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Post needs a choice to be made and is refused for callsigns with a member number in a
		/// chapter other than EU.
		/// </summary>
		private bool ValidateRbSendAwardBy( out string errorMessage )
		{
			bool valid = true;
			errorMessage = string.Empty;
			Callsign callsign = Callsign.GetCallsign( this.txtCallsign.Text.Trim() );
			if ( !this.rbSendAwardByPost.Checked && !this.rbSendAwardByEmail.Checked )
			{
				errorMessage = "Please choose 'Post' or 'Email (PDF)";
				valid = false;
			} else if ( this.rbSendAwardByPost.Checked && callsign.FistsMemberNo > 0 && callsign.FistsChapter != FistsLookup.Chapter.EU )
			{
				errorMessage = "Awards by 'Post' are only available to FISTS Europe members";
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Besides checking for text, a passing check replaces the callsign field, which the
		/// application and submit subject then use.
		/// </summary>
		private bool ValidateTxtCallsign( out string errorMessage )
		{
			bool valid = true;
			errorMessage = "";
			if ( this.txtCallsign.Text.Trim().Length == 0 )
			{
				errorMessage = "Please type in your callsign";
				valid = false;
			}
			else
			{
				this.callsign = Callsign.GetCallsign( this.txtCallsign.Text.Trim() );
			}
			return valid;
		}

		/// <summary>
		/// Writes the parsed number straight into the memberNo field; a blank box or a value
		/// outside 3 to MaxMemberNo leaves it at -1, so "2" is rejected.
		/// </summary>
		private bool ValidateTxtMemberNo( out string errorMessage )
		{
			bool valid = true;
			errorMessage = "";
			if ( this.txtMemberNo.Text.Trim().Length == 0 )
				this.memberNo = -1;
			else
			{
				if ( !int.TryParse( this.txtMemberNo.Text.Trim(), out this.memberNo ) || this.memberNo < 3 || this.memberNo > FistsLookup.MaxMemberNo )
				{
					errorMessage = "Please type in your member number, or if you are not a member, leave it blank";
					valid = false;
					this.memberNo = -1;
				}
			}
			return valid;
		}

		private bool ValidateTxtName( out string errorMessage )
		{
			bool valid = true;
			errorMessage = "";
			if ( this.txtName.Text.Trim().Length == 0 )
			{
				errorMessage = "Please type in your name";
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Tabs in the address become line breaks in the box itself, and an address is required
		/// only when Post is chosen.
		/// </summary>
		private bool ValidateTxtPostalAddress( out string errorMessage )
		{
			bool valid = true;
			if ( this.txtPostalAddress.Text.Contains( "\t" ) )
				this.txtPostalAddress.Text = this.txtPostalAddress.Text.Replace( "\t", "\r\n" );
			errorMessage = "";
			if ( this.rbSendAwardByPost.Checked && this.txtPostalAddress.Text.Trim().Length == 0 ) {
				errorMessage = "Please type in your address";
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Both boxes are compared trimmed and lowercased; only when they match is the address
		/// itself checked.
		/// </summary>
		private bool ValidateTxtEmailAddress( out string errorMessage )
		{
			bool valid = true;
			string emailAddress = this.txtEmailAddress.Text.Trim().ToLower();
			string confirmAddress = this.txtEmailAddressConfirm.Text.Trim().ToLower();
			errorMessage = "";
			if ( emailAddress != confirmAddress ) {
				errorMessage = "Please type your email address in both boxes";
				valid = false;
			}
			else if ( !Utilities.IsValidEmAdr( emailAddress ) )
			{
				errorMessage = "Please type in a valid email address";
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Every check runs, without stopping at the first failure, so each failing control gets
		/// its own error icon; any exception counts as invalid.
		/// </summary>
		private bool ValidateAll()
		{
			bool valid = true;
			try {
				string errorMessage;
				if ( !ValidateChkAgreeToRules( out errorMessage ) ) {
					ErrorProviderSetError( this.chkAgreeToRules, errorMessage, ErrorIconAlignment.MiddleRight );
					valid = false;
				}
				if ( !ValidateRbSendAwardBy( out errorMessage ) ) {
					ErrorProviderSetError( this.lblSendAwardBy, errorMessage, ErrorIconAlignment.MiddleRight );
					valid = false;
				}
				if ( !ValidateTxtCallsign( out errorMessage ) ) {
					ErrorProviderSetError( this.txtCallsign, errorMessage, ErrorIconAlignment.MiddleLeft );
					valid = false;
				}
				// A blank box is skipped so memberNo keeps the callsign's number as the fallback.
				if ( this.txtMemberNo.Text.Trim().Length != 0 && !ValidateTxtMemberNo( out errorMessage ) ) {
					ErrorProviderSetError( this.txtMemberNo, errorMessage, ErrorIconAlignment.MiddleLeft );
					valid = false;
				}
				if ( !ValidateTxtName( out errorMessage ) ) {
					ErrorProviderSetError( this.txtName, errorMessage, ErrorIconAlignment.MiddleLeft );
					valid = false;
				}
				if ( !ValidateTxtPostalAddress( out errorMessage ) ) {
					ErrorProviderSetError( this.txtPostalAddress, errorMessage, ErrorIconAlignment.MiddleLeft );
					valid = false;
				}
				if ( !ValidateTxtEmailAddress( out errorMessage ) ) {
					ErrorProviderSetError( this.txtEmailAddress, errorMessage, ErrorIconAlignment.MiddleLeft );
					valid = false;
				}
			} catch ( Exception ex ) {
				valid = false;
				Logger.Log2Box( ex );
			}
			return valid;
		}

		#endregion

		#region Private Events

		/// <summary>
		/// Cancelling keeps focus in the checkbox until it is ticked; passing clears every error
		/// icon on the form, not just this one.
		/// </summary>
		private void chkAgreeToRules_Validating( object sender, CancelEventArgs e )
		{
			try
			{
				if ( IsValidate() )
				{
					string errorMessage;
					if ( !ValidateChkAgreeToRules( out errorMessage ) )
					{
						ErrorProviderSetError( this.chkAgreeToRules, errorMessage, ErrorIconAlignment.MiddleRight );
						e.Cancel = true;
					}
					else
					{
						this.errorProvider.Clear();
					}
				}
			}
			catch ( Exception ex )
			{
				Logger.Log2Box( ex );
			}
		}

		/// <summary>
		/// Both radio buttons use this handler; an error here shows an icon but does not cancel, so
		/// focus can still move.
		/// </summary>
		private void rbSendAwardBy_Validating( object sender, CancelEventArgs e )
		{
			try
			{
				if ( IsValidate() )
				{
					string errorMessage;
					if ( !ValidateRbSendAwardBy( out errorMessage ) )
					{
						ErrorProviderSetError( this.lblSendAwardBy, errorMessage, ErrorIconAlignment.MiddleRight );
					}
					else
					{
						this.errorProvider.Clear();
					}
				}
			}
			catch ( Exception ex )
			{
				Logger.Log2Box( ex );
			}
		}

		/// <summary>
		/// A callsign that passes and belongs to a current member overwrites the member box and
		/// memberNo with that member's number.
		/// </summary>
		private void txtCallsign_Validating( object sender, CancelEventArgs e )
		{
			try
			{
				if ( IsValidate() )
				{
					string errorMessage;
					if ( !ValidateTxtCallsign( out errorMessage ) )
					{
						ErrorProviderSetError( this.txtCallsign, errorMessage, ErrorIconAlignment.MiddleLeft );
						e.Cancel = true;
					}
					else
					{
						this.errorProvider.Clear();
						Callsign callsign = Callsign.GetCallsign( this.txtCallsign.Text );
						if ( callsign.IsCurrentFistsMember )
						{
							this.memberNo = callsign.FistsMemberNo;
							this.txtMemberNo.Text = this.memberNo.ToString();
						}
					}
				}
			}
			catch ( Exception ex )
			{
				Logger.Log2Box( ex );
			}
		}

		private void txtMemberNo_Validating( object sender, CancelEventArgs e )
		{
			try
			{
				if ( IsValidate() )
				{
					string errorMessage;
					if ( !ValidateTxtMemberNo( out errorMessage ) )
					{
						ErrorProviderSetError( this.txtMemberNo, errorMessage, ErrorIconAlignment.MiddleLeft );
						e.Cancel = true;
					}
					else
					{
						this.errorProvider.Clear();
					}
				}
			}
			catch ( Exception ex )
			{
				Logger.Log2Box( ex );
			}
		}

		private void txtName_Validating( object sender, CancelEventArgs e )
		{
			try
			{
				if ( IsValidate() )
				{
					string errorMessage;
					if ( !ValidateTxtName( out errorMessage ) )
					{
						ErrorProviderSetError( this.txtName, errorMessage, ErrorIconAlignment.MiddleLeft );
						e.Cancel = true;
					}
					else
					{
						this.errorProvider.Clear();
					}
				}
			}
			catch ( Exception ex )
			{
				Logger.Log2Box( ex );
			}
		}

		/// <summary>
		/// Runs the tab replacement each time the address box loses focus.
		/// </summary>
		private void txtPostalAddress_Validating( object sender, CancelEventArgs e )
		{
			try
			{
				if ( IsValidate() )
				{
					string errorMessage;
					if ( !ValidateTxtPostalAddress( out errorMessage ) )
					{
						ErrorProviderSetError( this.txtPostalAddress, errorMessage, ErrorIconAlignment.MiddleLeft );
						e.Cancel = true;
					}
					else
					{
						this.errorProvider.Clear();
					}
				}
			}
			catch ( Exception ex )
			{
				Logger.Log2Box( ex );
			}
		}

		/// <summary>
		/// Both email boxes use this handler; it only clears the error icons, and the matching and
		/// format checks run in ValidateAll.
		/// </summary>
		private void txtEmailAddress_Validating( object sender, CancelEventArgs e )
		{
			try
			{
				this.errorProvider.Clear();
			}
			catch ( Exception ex )
			{
				Logger.Log2Box( ex );
			}
		}

		/// <summary>
		/// Both links use this handler and open whatever their LinkData holds, a web page or a
		/// mailto address.
		/// </summary>
		private void lblInstructions_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			try
			{
				string data = e.Link.LinkData.ToString();
				Utilities.OpenBrowserWindow( data );
			}
			catch ( Exception ex )
			{
				Logger.Log2Box( "Unable to start email", ex );
			}
		}

		/// <summary>
		/// The form sees keys first because KeyPreview is on, so Ctrl+S saves from any control.
		/// </summary>
		private void FistsAwardCreateApplication_KeyDown( object sender, KeyEventArgs e )
		{
			if ( this.DesignMode )
				return;
			if ( e.Control && e.KeyCode == Keys.S ) {
				try {
					e.Handled = true;
					this.btnSaveAs_Click( this.btnSaveAs, e );
				} catch ( Exception ex ) {
					Logger.Log( "FistsAwardCreateApplication.FistsAwardCreateApplication_KeyDown", ex );
				}
			}
		}

		/// <summary>
		/// Uses the help file set in the Load handler and the topic keyword set on the form.
		/// </summary>
		private void btnHelp_Click( object sender, EventArgs e )
		{
			try
			{
				Help.ShowHelp( this, this.helpProvider.HelpNamespace, this.helpProvider.GetHelpNavigator( this ), this.helpProvider.GetHelpKeyword( this ) );
			}
			catch ( Exception ex )
			{
				Logger.Log2( ex );
			}
		}

		/// <summary>
		/// Validates, builds and previews the application, sends it to the award group's submit
		/// address through the web service, then reports the result by the reply text.
		/// </summary>
		private void btnSubmit_Click( object sender, EventArgs e )
		{
			try
			{
				bool valid = ValidateAll();
				if ( valid ) {
					try {
						this.Cursor = Cursors.WaitCursor;
						this.EnableControls( false );
						// Repaints the disabled form and wait cursor before the blocking service
						// call.
						this.Refresh();
						int.TryParse( this.txtMemberNo.Text.Trim(), out int memberNo );
						this.awardByEmail = this.rbSendAwardByEmail.Checked;
						FistsAwardApplication awardApplication = new FistsAwardApplication( this.award, this.callsign, ( memberNo > 0 ? memberNo : this.memberNo ), 
							this.txtName.Text.Trim(), this.txtPostalAddress.Text.Trim(), this.txtEmailAddress.Text.Trim(), awardByEmail, sourceDetails );
						string awardApplicationText = awardApplication.Create();
						this.txtApplication.Text = awardApplicationText;
						this.lblApplication.Visible = true;
						this.txtApplication.Visible = true;

						// The subject template's {callsign}, {memberno} and {awardtitle}
						// placeholders come from the fields refreshed by validation, so a blank
						// member box gives the fallback number or -1.
						PublicService.PublicService service = Utilities.GetPublicService();
						string subjectAwardApplication = this.award.Group.SubmitToSubject.Replace( "{callsign}", this.callsign.ToString() ).Replace( "{memberno}", this.memberNo.ToString() ).Replace( "{awardtitle}", this.award.Title );
						// The application text is sent as UTF-16 bytes through Encoding.Unicode,
						// unlike the UTF-8 file written by Save As.
						string submitResponse = service.SubmitAwardApplication7( this.award.Group.SubmitToUrl,
							this.txtEmailAddress.Text.Trim(), true, subjectAwardApplication,
							awardApplication.Callsign.ToString(), ( short )awardApplication.MemberNo, 
							( int )this.award.AwardId, this.award.PointsRequired, this.award.AwardBand, this.award.AwardEndorsement,
							( this.awardByEmail ? PublicService.AwardMedia.EmailPdf : PublicService.AwardMedia.Post ),
							this.award.Title,
							Encoding.Unicode.GetBytes( awardApplicationText ), ( this.award.EntryFileFormat == AwardEntryFileFormat.Csv ? "csv" : "txt" ), 
							( award.GroupId == FistsAwardGroup.GroupId.DownUnderGold ), "YOUR_SERVICE_KEY",
							out int certificateNumber, out DateTime generated );
						// An empty reply means success and is the only case that saves settings
						// and closes the form; the next two replies are matched by exact text.
						if ( submitResponse.Length == 0 ) {
							SaveSettings();
							MessageBox.Show( string.Format( "Your application for the {0} award has been submitted.\r\n\r\nA copy has been sent to your email address.\r\n\r\nPlease allow a few days for the Awards Manager to reply to you.", this.award.Title ), "Award Application Submitted", MessageBoxButtons.OK, MessageBoxIcon.Information ); 
							Logger.Log2( string.Format( "Request for {0} submitted okay", this.award.Title ) );
							this.EnableControls( true ); // Mono ignores Close() on a disabled form
							this.Close();
						} else if ( submitResponse == "Award approved previously" ) {
							// The detail shown is the issue date when known, otherwise the
							// certificate number, for example ", number 57", otherwise nothing.
							string date;
							if ( generated != AwardsConstants.Year1900 ) {
								date = string.Format( " on {0:D}", generated );
							} else if ( certificateNumber > 0 ) {
								date = string.Format( ", number {0}", certificateNumber );
							} else {
								date = string.Empty;
							}
							MessageBox.Show( string.Format( "Your \"{0}\" award was approved previously{1}.\r\n\r\nIf you have not received it or have a problem, please email the Awards Manger:\r\n{2}\r\n", this.award.Title, date, this.award.Group.SubmitToUrl.Replace( "mailto:", "" ).Replace( "?subject=FISTS", "" ) ), "Award Approved Previously", MessageBoxButtons.OK, MessageBoxIcon.Warning );
							Logger.Log2( string.Format( "Request for {0} rejected: Issued previously{1}.", this.award.Title, date ) );
						} else if ( submitResponse == "Award available to current FISTS members only" ) {
							MessageBox.Show( string.Format( "The \"{0}\" award is only available to current FISTS CW Club members and you are not listed as a member.\r\n\r\nIf this is incorrect, please contact your FISTS Chapter's membership administrator.\r\n", this.award.Title ), "Award Available to Current Members only", MessageBoxButtons.OK, MessageBoxIcon.Warning );  
							Logger.Log2( string.Format( "Request for {0} rejected: {1} {2} is not a current member.", this.award.Title, this.callsign, ( this.memberNo > 0 ? this.memberNo.ToString() : string.Empty ) ) );
						} else {
							MessageBox.Show( string.Format( "Unable to submit your application for the {0} award.\r\n{1}\r\n\r\nPlease try again later or use the Save As... button to create a file and send it by email to\r\n{2}\r\n", this.award.Title, submitResponse, this.award.Group.SubmitToUrl.Replace( "mailto:", "" ).Replace( "?subject=FISTS", "" ) ), "Unable to Submit Award Application", MessageBoxButtons.OK, MessageBoxIcon.Warning );
							Logger.Log2( string.Format( "Request for {0} failed: {1}", this.award.Title, submitResponse ) );
						}
					} catch ( Exception ex ) {
						Logger.Log2( ex );
						MessageBox.Show( "Unable to submit FISTS award application\r\n\r\n" + ex.Message, "Unable to submit FISTS award application", MessageBoxButtons.OK, MessageBoxIcon.Error );
					} finally {
						// Runs for every outcome, including after Close on success.
						this.Cursor = Cursors.Default;
						EnableControls( true );
					}
				}
			}
			catch ( Exception ex )
			{
				Logger.Log2( ex );
			}
		}

		/// <summary>
		/// Sets the icon position before the message so the icon is placed on the chosen side of
		/// the control.
		/// </summary>
		private void ErrorProviderSetError( Control control, string error, ErrorIconAlignment alignment )
		{
			this.errorProvider.SetIconAlignment( control, alignment );
			this.errorProvider.SetError( control, error );
		}

		/// <summary>
		/// Disables or enables the whole form, and with it every control.
		/// </summary>
		private void EnableControls( bool enable )
		{
			this.Enabled = enable;
		}

		/// <summary>
		/// Both radio buttons use this handler; the address label and box are enabled only while
		/// Post is chosen.
		/// </summary>
		private void rbSendAwardBy_CheckChanged( object sender, EventArgs e ) {
			this.lblPostalAddress.Enabled = ( this.rbSendAwardByPost.Checked );
			this.txtPostalAddress.Enabled = ( this.rbSendAwardByPost.Checked );
		}

		#endregion

	}
}
