/*
 * Imports a GPX file into the local database through a dialog. Choosing a file reads its text and
 * counts its tracks, routes, waypoints and geocaches, and the Import button starts import_data on
 * a thread-pool thread. The worker parses the text again, splits waypoints into plain ones and
 * geocaches, and writes the selected kinds, handling existing tracks and geocaches by the chosen
 * conflict option. The running flag links the two threads: it is set before queueing, cleared
 * through Invoke when the worker ends, and checked by the Closing handler. Progress bar updates
 * also go through Invoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Globalization;

namespace GPOM
	{
	/// <summary>
	/// Description of FileImport.
	/// </summary>
	public class FileImport : Form
		{
			/// <summary>
			/// Helper used for Unix timestamps, number parsing and coordinate formatting.
			/// </summary>
			private helpers h = new helpers();
			/// <summary>
			/// Database access shared by every write; its end() is called when the form is allowed
			/// to close.
			/// </summary>
			private DbWorker dbw = new DbWorker("");
			private string import_file_path = "";
			/// <summary>
			/// Full text of the chosen file; analyze_file and import_data each parse it separately
			/// into a GPXClass.
			/// </summary>
			private string source = "";
			/// <summary>
			/// 1 while an import is running, 0 otherwise; read by FileImport_Closing.
			/// </summary>
			private int running;
				
			public FileImport()
				{
				InitializeComponent();
				// The worker is ended when the form closes. While an import runs, closing is
				// refused, and ButtonImportClick disables the Close button.
				this.Closing += new System.ComponentModel.CancelEventHandler(FileImport_Closing);
				}
			
		/// <summary>
		/// Returns before dbw.end() while running is 1, so the database is not ended under a
		/// running import.
		/// </summary>
		private void FileImport_Closing(object s,CancelEventArgs e)
			{
			if(running == 1){e.Cancel = true; return;}
			dbw.end();
			}
			
		void ButtonCloseClick(object sender, EventArgs e)
			{
			this.Close();
			}


		/// <summary>
		/// Resets the four counts in listView1 and recounts them from source. Rows 0 to 3 hold
		/// tracks, routes, waypoints and geocaches, in the order InitializeComponent creates them.
		/// Import is enabled only if at least one element was counted. An exception during parsing
		/// or counting is swallowed, which keeps the counts reached so far and still enables Import
		/// if anything was counted first.
		/// </summary>
		private void analyze_file()
			{
			int ready = 0;
			listView1.Items[0].SubItems[1].Text = "0";
			listView1.Items[1].SubItems[1].Text = "0";
			listView1.Items[2].SubItems[1].Text = "0";
			listView1.Items[3].SubItems[1].Text = "0";

			try {
				GPXClass gpx = new GPXClass(source);
				foreach (GPXClass.wpt wpt in gpx.WayPoints)
					{
					// A waypoint whose cache name is non-empty counts as a geocache; all others
					// count as plain waypoints.
					if(wpt.Groundspeak_Cache.Groundspeak_Name != "")
						{
						// Each count is kept as text in the sub-item and incremented by parsing
						// it, adding 1 and writing it back.
						listView1.Items[3].SubItems[1].Text = (Convert.ToInt32(listView1.Items[3].SubItems[1].Text)+1).ToString();
						}
					else
						{
						listView1.Items[2].SubItems[1].Text = (Convert.ToInt32(listView1.Items[2].SubItems[1].Text)+1).ToString();
						}
					ready = 1;
					}
				foreach (GPXClass.trk trk in gpx.Tracks)
					{
					listView1.Items[0].SubItems[1].Text = (Convert.ToInt32(listView1.Items[0].SubItems[1].Text)+1).ToString();
					ready = 1;
					}
				foreach (GPXClass.rte rte in gpx.Routes)
					{
					listView1.Items[1].SubItems[1].Text = (Convert.ToInt32(listView1.Items[1].SubItems[1].Text)+1).ToString();
					ready = 1;
					}

				}

			catch(Exception)
				{
				}


			if(ready == 1)
				{
				buttonImport.Enabled = true;
				}
			else
				{
				buttonImport.Enabled = false;
				}

			return;
			}

		
		/// <summary>
		/// Runs on a thread-pool thread and takes its input from fields, so the argument is unused.
		/// Progress bar Maximum becomes the sum of the counts of the selected, non-empty kinds: it
		/// starts at 1 and that 1 is subtracted again, so 3 tracks and 5 waypoints with geocaches
		/// unchecked give 1+3+5-1 = 8. Each written item then adds 1 to Value through Invoke.
		/// </summary>
		private void import_data(object dummy)
			{
			
				GPXClass gpx = new GPXClass(source);
				List<GPXClass.wpt> wpts = gpx.WayPoints;
				List<GPXClass.trk> trks = gpx.Tracks;
				List<GPXClass.rte> rtes = gpx.Routes;
				
				List<GPXClass.wpt> wps = new List<GPXClass.wpt>();
				List<GPXClass.wpt> gcs = new List<GPXClass.wpt>();

			// Same split as in analyze_file: a non-empty cache name puts the waypoint in gcs,
			// otherwise in wps.
			foreach (GPXClass.wpt wpt in wpts)
				{
				if(wpt.Groundspeak_Cache.Groundspeak_Name != "")
					{
					gcs.Add(wpt);
					}
				else
					{
					wps.Add(wpt);
					}
				}

			//ProgressBar
			this.Invoke( new MethodInvoker( delegate { progressBar1.Value = 0; progressBar1.Maximum = 1; int shift = progressBar1.Maximum; if(checkBoxTracks.Checked == true && trks.Count > 0) {progressBar1.Maximum = progressBar1.Maximum + trks.Count;} if(checkBoxWPs.Checked == true && wps.Count > 0) {progressBar1.Maximum = progressBar1.Maximum + wps.Count;} if(checkBoxGCs.Checked == true && gcs.Count > 0) {progressBar1.Maximum = progressBar1.Maximum + gcs.Count;} progressBar1.Maximum = progressBar1.Maximum - shift; }));
			//ProgressBar END

			//Write WPs
			if(checkBoxWPs.Checked == true && wps.Count > 0)
				{
				// Waypoints are inserted without a duplicate lookup, so the conflict options do
				// not apply to them. Time has T replaced by a space and Z removed, and each text
				// value has its double quotes doubled for the quoted SQL literal.
				foreach (GPXClass.wpt wpt in wps)
					{
					dbw.writeToLocalDB("INSERT INTO waypoints (name, desc, time, urlname, url, sym, type, ele, cmt, lat, lon) VALUES (\"" + wpt.Name.Replace("\"","\"\"") + "\", \"" + wpt.Desc.Replace("\"","\"\"") + "\",\"" + wpt.Time.Replace("T"," ").Replace("Z","").Replace("\"","\"\"") + "\",\"" + wpt.URLName.Replace("\"","\"\"") + "\",\"" + wpt.URL.Replace("\"","\"\"") + "\",\"" + wpt.Sym.Replace("\"","\"\"") + "\",\"" + wpt.Type.Replace("\"","\"\"") + "\",\"" + wpt.Ele.Replace("\"","\"\"") + "\",\"" + wpt.Cmt.Replace("\"","\"\"") + "\",\"" + wpt.Coordinates.lat.Replace("\"","\"\"") + "\",\"" + wpt.Coordinates.lon.Replace("\"","\"\"") + "\")");
					this.Invoke( new MethodInvoker( delegate { progressBar1.Value = progressBar1.Value+1; }));
					}
				}
			//Write WPs END
			
			//Write Tracks
			if(checkBoxTracks.Checked == true && trks.Count > 0)
				{
				foreach (GPXClass.trk trk in trks)
					{
					// Builds one string for the whole track from all its segments; each point
					// becomes lat,lon,ele,name,time followed by a semicolon.
					string points = "";
					foreach (GPXClass.trkseg trkseg in trk.Segments)
						{
						foreach (GPXClass.trkpt trkpt in trkseg.TrackPoints)
							{
							// Empty elevation and time get fixed defaults before they are written
							// into the point string.
							if(trkpt.Ele == ""){trkpt.Ele = "0";}
							if(trkpt.Time == ""){trkpt.Time = "01.01.2010 00:00:00";}
							points = points + trkpt.Lat+","+trkpt.Lon+","+trkpt.Ele+","+trkpt.Name+","+trkpt.Time.Replace("T"," ").Replace("Z","")+";";
							}
						}
					// Drops the trailing semicolon; a track with no points keeps an empty string.
					if(points.Length > 0){points = points.Substring(0,points.Length-1);}
					points = points.Replace("\"","\"\"");
					
					// Existing tracks are matched by name only, and only the first match r[0] is
					// replaced.
					List<object[]> r = dbw.getFromLocalDB("SELECT id FROM tracks WHERE name =\"" + trk.Name.Replace("\"","\"\"") + "\"");
					if(r.Count > 0)
						{
						if(radioButtonReplace.Checked)
							{
							dbw.getFromLocalDB("DELETE FROM tracks WHERE id = " + r[0][0].ToString());
							dbw.getFromLocalDB("INSERT INTO tracks (created, changed, points, name, description) VALUES ("+h.GetUnixTimestamp().ToString()+","+h.GetUnixTimestamp().ToString()+",\""+ points +"\",\"" + trk.Name.Replace("\"","\"\"")+"\",\""+trk.Desc.Replace("\"","\"\"")+"\")");
							}
						else if(radioButtonSkip.Checked)
							{
							}
						else if(radioButtonAsk.Checked)
							{
							// Only Yes replaces the track; No and Cancel both keep the existing
							// one, and the loop moves on to the next track.
							DialogResult dialogResult = MessageBox.Show("Ein Track mit gleichem Namen (" + trk.Name + ") ist bereits in der lokalen Datenbank vorhanden, soll der bestehende Track überschrieben werden ?", "GPOM", MessageBoxButtons.YesNoCancel);
							if(dialogResult == DialogResult.Yes)
								{
								dbw.getFromLocalDB("DELETE FROM tracks WHERE id = " + r[0][0].ToString());
								dbw.getFromLocalDB("INSERT INTO tracks (created, changed, points, name, description) VALUES ("+h.GetUnixTimestamp().ToString()+","+h.GetUnixTimestamp().ToString()+",\""+ points +"\",\"" + trk.Name.Replace("\"","\"\"")+"\",\""+trk.Desc.Replace("\"","\"\"")+"\")");
								}
							}
						}
					else
						{
						dbw.getFromLocalDB("INSERT INTO tracks (created, changed, points, name, description) VALUES ("+h.GetUnixTimestamp().ToString()+","+h.GetUnixTimestamp().ToString()+",\""+ points +"\",\""+ trk.Name.Replace("\"","\"\"")+"\",\""+trk.Desc.Replace("\"","\"\"")+"\")");
						}
					this.Invoke( new MethodInvoker( delegate { progressBar1.Value = progressBar1.Value+1; }));
					}
				}
			//Write Tracks END
			
			//Write Cachecontainers
			if(checkBoxGCs.Checked == true && gcs.Count > 0)
				{
				foreach (GPXClass.wpt gc in gcs)
					{
					// Built before the duplicate check because every path that writes passes it to
					// writecache. The description column gets the short and long descriptions
					// joined, found is 0, pointname is the cache name followed by the waypoint
					// name in parentheses, and sym gets the cache type.
					string query = "INSERT INTO geocaches (cacheid, name, placedby, ownerid, ownername, type, container, difficulty, terrain, description, hints, found, lat, lon, pointname, time, url, sym, urlname) VALUES (" + SqlInteger(gc.Groundspeak_Cache.ID) + ",\"" + gc.Groundspeak_Cache.Groundspeak_Name.Replace("\"","\"\"") + "\",\"" + gc.Groundspeak_Cache.Groundspeak_PlacedBy.Replace("\"","\"\"") + "\",\"" + gc.Groundspeak_Cache.Groundspeak_OwnerID.Replace("\"","\"\"") + "\",\"" + gc.Groundspeak_Cache.Groundspeak_Owner.Replace("\"","\"\"") + "\",\"" + gc.Groundspeak_Cache.Groundspeak_Type.Replace("\"","\"\"") + "\",\"" + gc.Groundspeak_Cache.Groundspeak_Container.Replace("\"","\"\"") + "\",\"" + gc.Groundspeak_Cache.Groundspeak_Difficulty.Replace("\"","\"\"")  + "\",\"" + gc.Groundspeak_Cache.Groundspeak_Terrain.Replace("\"","\"\"") + "\",\"" + gc.Groundspeak_Cache.Groundspeak_ShortDescription.Replace("\"","\"\"")+gc.Groundspeak_Cache.Groundspeak_LongDescription.Replace("\"","\"\"") + "\",\"" + gc.Groundspeak_Cache.Groundspeak_EncodedHint.Replace("\"","\"\"") + "\",0,\"" + gc.Coordinates.lat.Replace("\"","\"\"") + "\",\"" + gc.Coordinates.lon.Replace("\"","\"\"") + "\",\"" +gc.Groundspeak_Cache.Groundspeak_Name.Replace("\"","\"\"") + " ("+gc.Name.Replace("\"","\"\"")+")\",\"" + gc.Time.Replace("T"," ").Replace("Z","").Replace("\"","\"\"") + "\",\"" + gc.URL.Replace("\"","\"\"") + "\",\"" + gc.Groundspeak_Cache.Groundspeak_Type.Replace("\"","\"\"") + "\",\"" + gc.URLName.Replace("\"","\"\"") + "\")";

					List<object[]> r = dbw.getFromLocalDB("SELECT id, lat, lon FROM geocaches WHERE name =\"" + gc.Groundspeak_Cache.Groundspeak_Name.Replace("\"","\"\"") + "\"");
					// A geocache counts as existing only if the first row with the same name also
					// has lat and lon equal after rounding to 3 decimals; for example 52.1229 and
					// 52.1234 both round to 52.123 and match. Otherwise the cache is written as
					// new even when a row with that name exists.
					if(r.Count > 0 && Math.Round(h.ToDouble(r[0][1].ToString()),3) == Math.Round(h.ToDouble(gc.Coordinates.lat),3) && Math.Round(h.ToDouble(r[0][2].ToString()),3) == Math.Round(h.ToDouble(gc.Coordinates.lon),3))
						{
						if(radioButtonReplace.Checked)
							{
							// Deletes the cache row and its logs in one batch, both keyed by the
							// existing row id, before the new cache and its logs are written.
							dbw.getFromLocalDB("DELETE FROM geocaches WHERE id = " + r[0][0].ToString() + "; DELETE FROM geocachelogs WHERE cacheid = " + r[0][0].ToString());
							writecache(query,gc.Groundspeak_Cache.Groundspeak_Logs);
							}
						else if(radioButtonSkip.Checked)
							{
							}
						else if(radioButtonAsk.Checked)
							{
							DialogResult dialogResult = MessageBox.Show("Ein Geocache mit gleichem Namen (" + gc.Groundspeak_Cache.Groundspeak_Name + ", "+h.Coord_ddd_to_dmm(gc.Coordinates.lat,0)+" "+h.Coord_ddd_to_dmm(gc.Coordinates.lon,1)+") ist bereits in der lokalen Datenbank vorhanden, soll der bestehende Cache überschrieben werden ?", "GPOM", MessageBoxButtons.YesNoCancel);
							if(dialogResult == DialogResult.Yes)
								{
								dbw.getFromLocalDB("DELETE FROM geocaches WHERE id = " + r[0][0].ToString() + "; DELETE FROM geocachelogs WHERE cacheid = " + r[0][0].ToString());
								writecache(query,gc.Groundspeak_Cache.Groundspeak_Logs);
								}
							}


						}
					else
						{
						writecache(query,gc.Groundspeak_Cache.Groundspeak_Logs);
						}
					// One progress step per cache whatever the conflict outcome. After the loop,
					// an Invoke clears running and re-enables the controls that ButtonImportClick
					// disabled.
					this.Invoke( new MethodInvoker( delegate { progressBar1.Value = progressBar1.Value+1; }));
					}
				}
			//Write Cachecontainers END
			this.Invoke( new MethodInvoker( delegate { running = 0; groupBox1.Enabled = true; buttonImport.Enabled = true; buttonClose.Enabled = true; buttonChoose.Enabled = true; }));
			}

		/// <summary>
		/// Inserts the cache with query and uses the string returned by writeToLocalDB as cacheid
		/// for every log row. All log INSERTs are joined into one semicolon-separated batch and
		/// sent in a single call; with no logs an empty string is sent. Finder names have double
		/// quotes removed, while log text has HTML tags stripped and its quotes doubled.
		/// </summary>
		private void writecache(string query, List<GPXClass.cachelog> logs)
			{
			string id = dbw.writeToLocalDB(query);
			string logquery = "";
			foreach (GPXClass.cachelog log in logs)
				{
				logquery = logquery + "INSERT INTO geocachelogs (cacheid, logid, time, type, finderid, findername, findertext) VALUES (" + id + ", " + SqlInteger(log.ID) + ", \"" + log.Groundspeak_Date.Replace("T"," ").Replace("Z","").Replace("\"","\"\"")+ "\", \"" + log.Groundspeak_Type.Replace("\"","\"\"") + "\", " + SqlInteger(log.Groundspeak_FinderID) + ", \"" + log.Groundspeak_Finder.Replace("\"","") + "\", \"" + HtmlRemoval.StripTagsCharArray(log.Groundspeak_Text).Replace("\"","\"\"") + "\"); ";
				}
			dbw.writeToLocalDB(logquery);
			}

		/// <summary>
		/// Formats a value for an integer column. Text that parses as a long in the invariant
		/// culture is written bare, so "42" gives 42. Anything else becomes a single-quoted literal
		/// with quotes doubled, so 12a gives '12a', and a null value converts to an empty string
		/// and gives ''.
		/// </summary>
		private static string SqlInteger(object value)
			{
			string text = Convert.ToString(value, CultureInfo.InvariantCulture);
			long number;
			if(long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
				{
				return number.ToString(CultureInfo.InvariantCulture);
				}
			return "'" + (text ?? "").Replace("'","''") + "'";
			}


		void ButtonChooseClick(object sender, EventArgs e)
			{
			OpenFileDialog fd = new OpenFileDialog();
			fd.Filter = "GPS Exchange Format (GPX)|*.gpx";
			fd.Title = "Datei für Import auswählen.";

			// The path is shown and the file is read only when the dialog returns OK and the file
			// exists; cancelling keeps the previous source and counts.
			if (fd.ShowDialog() == DialogResult.OK)
				{
				import_file_path = fd.FileName;
				if (File.Exists(import_file_path))
					{
					textBoxFile.Text = import_file_path;
					source = File.ReadAllText(import_file_path);
					// The file is analysed only if it contains a closing tag. Otherwise the counts
					// keep their previous state and the Import button is disabled.
					if(source.Contains("</"))
						{
						analyze_file();
						}
					else
						{
						buttonImport.Enabled = false;
						}
					}
				}
			}

		/// <summary>
		/// Disables the options and all buttons before queueing the worker, so the options cannot
		/// change and no second import or close can start while it runs.
		/// </summary>
		void ButtonImportClick(object sender, EventArgs e)
			{
			running = 1;
			groupBox1.Enabled = false;
			buttonImport.Enabled = false;
			buttonClose.Enabled = false;
			buttonChoose.Enabled = false;
			
			ThreadPool.QueueUserWorkItem(new WaitCallback(import_data));
			return;
			}

		
		protected override void Dispose(bool disposing)
			{
			if (disposing) {
				if (components != null)components.Dispose();
			}
			base.Dispose(disposing);
			}

			private IContainer components;
			private System.Windows.Forms.ProgressBar progressBar1;
			private System.Windows.Forms.Button buttonClose;
			private System.Windows.Forms.Button buttonImport;
			private System.Windows.Forms.ColumnHeader columnHeader2;
			private System.Windows.Forms.ColumnHeader columnHeader1;
			private System.Windows.Forms.ListView listView1;
			private System.Windows.Forms.GroupBox groupBox3;
			private System.Windows.Forms.RadioButton radioButtonReplace;
			private System.Windows.Forms.RadioButton radioButtonSkip;
			private System.Windows.Forms.RadioButton radioButtonAsk;
			private System.Windows.Forms.GroupBox groupBox2;
			private System.Windows.Forms.CheckBox checkBoxTracks;
			private System.Windows.Forms.CheckBox checkBoxRoutes;
			private System.Windows.Forms.CheckBox checkBoxWPs;
			private System.Windows.Forms.CheckBox checkBoxGCs;
			private System.Windows.Forms.GroupBox groupBox1;
			private System.Windows.Forms.Button buttonChoose;
			private System.Windows.Forms.TextBox textBoxFile;
			
		
		/// <summary>
		/// Builds the dialog. All four kind check boxes start checked, Replace is the default
		/// conflict option, and Import starts disabled until analyze_file counts something.
		/// </summary>
		private void InitializeComponent()
			{
			this.textBoxFile = new System.Windows.Forms.TextBox();
			this.buttonChoose = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxGCs = new System.Windows.Forms.CheckBox();
			this.checkBoxWPs = new System.Windows.Forms.CheckBox();
			this.checkBoxRoutes = new System.Windows.Forms.CheckBox();
			this.checkBoxTracks = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.radioButtonAsk = new System.Windows.Forms.RadioButton();
			this.radioButtonSkip = new System.Windows.Forms.RadioButton();
			this.radioButtonReplace = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.buttonImport = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxFile
			// 
			this.textBoxFile.Location = new System.Drawing.Point(13, 13);
			this.textBoxFile.Name = "textBoxFile";
			this.textBoxFile.ReadOnly = true;
			this.textBoxFile.Size = new System.Drawing.Size(544, 20);
			this.textBoxFile.TabIndex = 0;
			// 
			// buttonChoose
			// 
			this.buttonChoose.Location = new System.Drawing.Point(563, 11);
			this.buttonChoose.Name = "buttonChoose";
			this.buttonChoose.Size = new System.Drawing.Size(134, 23);
			this.buttonChoose.TabIndex = 1;
			this.buttonChoose.Text = "Datei auswählen";
			this.buttonChoose.UseVisualStyleBackColor = true;
			this.buttonChoose.Click += new System.EventHandler(this.ButtonChooseClick);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBoxGCs);
			this.groupBox1.Controls.Add(this.checkBoxWPs);
			this.groupBox1.Controls.Add(this.checkBoxRoutes);
			this.groupBox1.Controls.Add(this.checkBoxTracks);
			this.groupBox1.Location = new System.Drawing.Point(13, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(187, 146);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Zu importierende Elemente";
			// 
			// checkBoxGCs
			// 
			this.checkBoxGCs.Checked = true;
			this.checkBoxGCs.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxGCs.Location = new System.Drawing.Point(7, 110);
			this.checkBoxGCs.Name = "checkBoxGCs";
			this.checkBoxGCs.Size = new System.Drawing.Size(139, 24);
			this.checkBoxGCs.TabIndex = 3;
			this.checkBoxGCs.Text = "Geocaches";
			this.checkBoxGCs.UseVisualStyleBackColor = true;
			// 
			// checkBoxWPs
			// 
			this.checkBoxWPs.Checked = true;
			this.checkBoxWPs.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxWPs.Location = new System.Drawing.Point(7, 80);
			this.checkBoxWPs.Name = "checkBoxWPs";
			this.checkBoxWPs.Size = new System.Drawing.Size(139, 24);
			this.checkBoxWPs.TabIndex = 2;
			this.checkBoxWPs.Text = "Wegpunkte";
			this.checkBoxWPs.UseVisualStyleBackColor = true;
			// 
			// checkBoxRoutes
			// 
			this.checkBoxRoutes.Checked = true;
			this.checkBoxRoutes.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxRoutes.Location = new System.Drawing.Point(7, 50);
			this.checkBoxRoutes.Name = "checkBoxRoutes";
			this.checkBoxRoutes.Size = new System.Drawing.Size(139, 24);
			this.checkBoxRoutes.TabIndex = 1;
			this.checkBoxRoutes.Text = "Routen";
			this.checkBoxRoutes.UseVisualStyleBackColor = true;
			// 
			// checkBoxTracks
			// 
			this.checkBoxTracks.Checked = true;
			this.checkBoxTracks.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxTracks.Location = new System.Drawing.Point(7, 20);
			this.checkBoxTracks.Name = "checkBoxTracks";
			this.checkBoxTracks.Size = new System.Drawing.Size(139, 24);
			this.checkBoxTracks.TabIndex = 0;
			this.checkBoxTracks.Text = "Tracks";
			this.checkBoxTracks.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.radioButtonAsk);
			this.groupBox2.Controls.Add(this.radioButtonSkip);
			this.groupBox2.Controls.Add(this.radioButtonReplace);
			this.groupBox2.Location = new System.Drawing.Point(206, 40);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(210, 146);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Konfliktbehandlung";
			// 
			// radioButtonAsk
			// 
			this.radioButtonAsk.Location = new System.Drawing.Point(7, 80);
			this.radioButtonAsk.Name = "radioButtonAsk";
			this.radioButtonAsk.Size = new System.Drawing.Size(170, 24);
			this.radioButtonAsk.TabIndex = 2;
			this.radioButtonAsk.Text = "Nachfragen";
			this.radioButtonAsk.UseVisualStyleBackColor = true;
			// 
			// radioButtonSkip
			// 
			this.radioButtonSkip.Location = new System.Drawing.Point(7, 50);
			this.radioButtonSkip.Name = "radioButtonSkip";
			this.radioButtonSkip.Size = new System.Drawing.Size(170, 24);
			this.radioButtonSkip.TabIndex = 1;
			this.radioButtonSkip.Text = "Vorhandene überspringen";
			this.radioButtonSkip.UseVisualStyleBackColor = true;
			// 
			// radioButtonReplace
			// 
			this.radioButtonReplace.Checked = true;
			this.radioButtonReplace.Location = new System.Drawing.Point(7, 23);
			this.radioButtonReplace.Name = "radioButtonReplace";
			this.radioButtonReplace.Size = new System.Drawing.Size(170, 24);
			this.radioButtonReplace.TabIndex = 0;
			this.radioButtonReplace.TabStop = true;
			this.radioButtonReplace.Text = "Vorhandene ersetzen";
			this.radioButtonReplace.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.listView1);
			this.groupBox3.Location = new System.Drawing.Point(422, 39);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(275, 147);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Gefundene Elemente:";
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            new System.Windows.Forms.ListViewItem(new string[] {
            "Tracks",
            "0"}, -1),
            new System.Windows.Forms.ListViewItem(new string[] {
            "Routen",
            "0"}, -1),
            new System.Windows.Forms.ListViewItem(new string[] {
            "Wegpunkte",
            "0"}, -1),
				new System.Windows.Forms.ListViewItem(new string[] {
            "Geocaches",
            "0"}, -1)});
			this.listView1.Location = new System.Drawing.Point(6, 19);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(263, 122);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Typ";
			this.columnHeader1.Width = 122;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Anzahl";
			this.columnHeader2.Width = 105;
			// 
			// buttonImport
			// 
			this.buttonImport.Enabled = false;
			this.buttonImport.Location = new System.Drawing.Point(540, 193);
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Size = new System.Drawing.Size(75, 23);
			this.buttonImport.TabIndex = 5;
			this.buttonImport.Text = "Importieren";
			this.buttonImport.UseVisualStyleBackColor = true;
			this.buttonImport.Click += new System.EventHandler(this.ButtonImportClick);
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(621, 193);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 6;
			this.buttonClose.Text = "Schließen";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.ButtonCloseClick);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(13, 193);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(521, 23);
			this.progressBar1.TabIndex = 7;
			// 
			// FileImport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(709, 224);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonImport);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonChoose);
			this.Controls.Add(this.textBoxFile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FileImport";
			this.Text = "Datenimport";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
