/*
 * Builds a cartridge from imported geocache waypoints as the form's four steps run: import
 * waypoints through frmImportGpx, name the cartridge, build it, then save it. CreateNewCartridge
 * turns each waypoint into a square zone holding a hidden container item, which itself holds a
 * hidden item, plus a player item, a task and the conditions that tie them together. All zones
 * share one guide character and one set of media objects. During the build, the images those media
 * name are written from embedded resources into the startup folder. Saving writes the cartridge
 * through LuaOutput and, when the target folder differs, copies the images beside it and deletes
 * the temporary copies. State, country and cache-type tables are read from embedded text resources
 * when the form is constructed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ZonesFramework;
using static ZonesFramework.Enums;

using StormSource.Gps;

using ZonesAuthor.map;

namespace ZonesAuthor.wizards.Geocaching
{
	public class frmGeoCartridge : Form
	{
		private const string CARTRIDGEDESC = "";

		/// <summary>
		/// Row of the states table; ToString returns the name, so a list showing these displays the
		/// state name.
		/// </summary>
		struct State
		{
			public int id;
			public string name;
			public string shortname;
			 
			public override string ToString()
			{
				return name;
			}
		}
		/// <summary>
		/// Row of the countries table; ToString returns the name, so a list showing these displays
		/// it.
		/// </summary>
		struct Country
		{
			public int id;
			public string name;
			
			public override string ToString()
			{
				return name;
			}
		}
		// This struct lets you select which png's you want to 
		// use with each cache type.
		struct CacheType
		{
			/// <summary>
			/// Second column of a CacheTypes.txt row; used both as the embedded resource name
			/// suffix and as the image file name written to disk.
			/// </summary>
			public string filename;
			public string typename;
		}
		/// <summary>
		/// These three lookup lists are filled once by the constructor and only read afterwards.
		/// </summary>
		List<State> states;
		List<Country> countries;
		List<CacheType> cacheTypes;

		/// <summary>
		/// One media entry per distinct cache type name, rebuilt by each CreateNewCartridge call;
		/// DeleteTempBmps also reads it to find the type images to remove.
		/// </summary>
		List<ZMedia> cacheTypesMedia;
		
		/// <summary>
		/// Stays null until an import dialog returns OK; CreateNewCartridge treats null and empty
		/// the same way.
		/// </summary>
		List<frmImportGpx.wpt> selectedWpts = null;

		/// <summary>
		/// Set by CreateNewCartridge and read by btnSave_Click, which is only enabled after a build
		/// has finished.
		/// </summary>
		private Cartridge cartridge;
		/// <summary>
		/// Becomes true only after btnSave_Click has written the cartridge.
		/// </summary>
		public bool FileSaved = false;
		/// <summary>
		/// Holds the cache type matched for the waypoint currently being processed in the build
		/// loop.
		/// </summary>
		CacheType cacheType;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnImportCache;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnCreateCartridge;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox txtBuildStatus;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtCartridgeName;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ListBox lstCaches;
		private System.Windows.Forms.Label lblCacheCount;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label lblProgress;

		/// <summary>
		/// The lookup tables must load before any build, because CreateNewCartridge calls GetState,
		/// GetCountry and GetCacheType; a missing resource makes GetFromResources throw here,
		/// inside the constructor.
		/// </summary>
		public frmGeoCartridge()
		{
			InitializeComponent();
			
			LoadStatesCountries();
			LoadCacheTypes();
		}

		void btnImportCache_Click(object sender, EventArgs e)
		{
			frmImportGpx importGpx = new frmImportGpx();
			
			// A cancelled dialog keeps the previous selection; an OK replaces the whole list
			// rather than adding to it.
			if (importGpx.ShowDialog(this) == DialogResult.OK)
			{
				selectedWpts = importGpx.SelectedWpts;
				BindSelectedCaches();
			}
		}
		void BindSelectedCaches()
		{
			// Mono's ListBox refuses a DataSource while its SelectionMode is None.
			lstCaches.Items.Clear();
			lstCaches.Items.AddRange(selectedWpts.ToArray());
			// The count comes from the list box after refilling, so it equals the number of
			// imported waypoints.
			lblCacheCount.Text = lstCaches.Items.Count.ToString() + " caches";
		}

		void btnCreateCartridge_Click(object sender, EventArgs e)
		{
			// The build lets events through (SetProgress), so Create is off until it ends.
			btnCreateCartridge.Enabled = false;
			CreateNewCartridge();
			btnCreateCartridge.Enabled = true;
		}

		void txtCartridgeName_TextChanged(object sender, EventArgs e)
		{
			// Create is enabled only while a name is typed, since the name becomes the cartridge
			// name.
			if (txtCartridgeName.Text.Length > 0)
			{
				btnCreateCartridge.Enabled = true;
			}
			else
			{
				btnCreateCartridge.Enabled = false;
			}
		}
		void SetStatus(string message)
		{
			// Each message is appended as its own CRLF-terminated line, so the box keeps the whole
			// build log until the next build clears it.
			txtBuildStatus.Text += message + "\r\n";
		}
		void SetProgress()
		{
			// Called once per waypoint, and Maximum is set to the waypoint count, so Value reaches
			// exactly Maximum and never passes it.
			progressBar1.Value += 1;
			lblProgress.Text = progressBar1.Value.ToString() + " caches processed.";
			Application.DoEvents();
		}
		void CreateNewCartridge()
		{
			// With nothing imported the build stops silently: the progress bar stays hidden and
			// Save stays disabled.
			if (selectedWpts == null || selectedWpts.Count == 0)
			{
				return;
			}

			progressBar1.Maximum = selectedWpts.Count;
			progressBar1.Value = 0;
			lblProgress.Text = "";
			progressBar1.Show();
			lblProgress.Show();
			
			// Clears the log of any earlier build; a rebuild also replaces the cartridge and the
			// cache-type media list.
			txtBuildStatus.Text = "";

			string description = "This Cartridge was created from Geocaches.\r\n\r\n" +
				"This cartridge has one or more tasks, find the caches. There will be help along the way so you don't need to worrry." +
				"Here's a brief description of the Cartridge:\r\n\r\n" +
				CARTRIDGEDESC;

			cacheTypesMedia = new List<ZMedia>();

			SetStatus("Creating a new Cartridge container...");
			
			cartridge = new Cartridge(txtCartridgeName.Text, description);
			cartridge.Activity = Activities.Geocache;
			cartridge.StartingLocation = GetStartingPosFromWpts();
			cartridge.Company = "Jalletra";
			cartridge.Author = "Geocacher";
			cartridge.Version = "1.0";
			// The starting location text copies the full cartridge description.
			cartridge.StartingLocationDescription = cartridge.Description;
			// "None" is looked up by name; if no state row carries that exact name, GetState falls
			// back to id 1.
			cartridge.StateId = GetState("None");
			// Only the first waypoint's country is used; an unmatched or differently cased name
			// yields -1.
			cartridge.CountryId = GetCountry(selectedWpts[0].country);
			
			// add a custom CEObject for the introduction
			// we'll play this when the game starts
			CEObject geocacheIntro = new CEObject("Introduction");
			geocacheIntro.Description = "Hello and welcome to your Find the Caches Cartridge.";
			geocacheIntro.Content = geocacheIntro.Description;
			cartridge.CEObjects.Add(geocacheIntro);

			CEObject geocacheCredits = new CEObject("Credits");
			geocacheCredits.Description = "Thank you for playing this cartridge. It was created by " + cartridge.Author;
			geocacheCredits.Content = geocacheCredits.Description;
			cartridge.CEObjects.Add(geocacheCredits);
			
			// Cartridge banner
			ZMedia zMediaBanner = new ZMedia(cartridge.Name, cartridge.Description);
			ZMediaObject zMediaObject = new ZMediaObject();
			zMediaObject.Filename = "cartridge_banner.png";
			zMediaObject.MediaType = MediaTypes.png;
			zMediaBanner.ZMediaObjects.Add(zMediaObject);
			
			// A single banner media Id is shared by the cartridge, the introduction and the
			// credits.
			cartridge.MediaId = zMediaBanner.Id;
			geocacheIntro.MediaId = zMediaBanner.Id;
			geocacheCredits.MediaId = zMediaBanner.Id;
			
			cartridge.Media.Add(zMediaBanner);
			
			// signal the frog character
			SetStatus("Creating a Character...");
			Character characterSignal = new Character("Signal", "Signal the Frog is your Guide");
			characterSignal.Visible = true;
			characterSignal.Gender = Gender.Male;
			cartridge.Characters.Add(characterSignal);

			// zMediaChar is also the source of every MessageBox action built later, so all guide
			// messages show the frog image.
			ZMedia zMediaChar = new ZMedia(characterSignal.Name, characterSignal.Description);
			zMediaObject = new ZMediaObject();
			zMediaObject.Filename = "signal.png";
			zMediaObject.MediaType = MediaTypes.png;
			zMediaChar.ZMediaObjects.Add(zMediaObject);
			
			characterSignal.MediaId = zMediaChar.Id;
			
			cartridge.Media.Add(zMediaChar);

			// create a variable that will be used by the interior CE
			ZVariable numItemsLeft = new ZVariable("MyItemCount", "How many of my items are left");
			numItemsLeft.Type = VariableTypes.Number;
			// Starts at the number of caches; each cache's OnUseWith decrements it by 1, so with 3
			// caches it counts 3, 2, 1, 0.
			numItemsLeft.Data = selectedWpts.Count;

			cartridge.Variables.Add(numItemsLeft);

			// Cartridge/OnStart Event - introduction the first time the player sees the game

			Condition startcondition = new Condition("OnStart");
			startcondition.Target = cartridge;

			ActionItem startcondIntro = new ActionItem(cartridge, "PlayIntro", null);

			startcondition.ActionList.Add(startcondIntro);
			
			// Chochki media
			ZMedia zmediaChochki = new ZMedia("Chochki", "Chochki - an Item inside a Cache");
			zMediaObject = new ZMediaObject();
			zMediaObject.Filename = "chochki.png";
			zMediaObject.MediaType = MediaTypes.png;
			zmediaChochki.ZMediaObjects.Add(zMediaObject);
			cartridge.Media.Add(zmediaChochki);
			
			// My Item Media
			ZMedia zmediaMyItem = new ZMedia("My Item", "My Item - an Item I put in a Cache");
			zMediaObject = new ZMediaObject();
			zMediaObject.Filename = "lackeycoin.png";
			zMediaObject.MediaType = MediaTypes.png;
			zmediaMyItem.ZMediaObjects.Add(zMediaObject);
			
			cartridge.Media.Add(zmediaMyItem);
			
			// Task Media
			ZMedia zmediaTask = new ZMedia("Task", "Find a Cache Task");
			zMediaObject = new ZMediaObject();
			zMediaObject.Filename = "task.png";
			zMediaObject.MediaType = MediaTypes.png;
			zmediaTask.ZMediaObjects.Add(zMediaObject);
			
			cartridge.Media.Add(zmediaTask);

			SetStatus("Creating Zones from Caches...");
			// For each waypoint this builds, in order, the zone, a hidden container item, a hidden
			// item inside it, the zone events, a player item, the container's OnUseWith, a task,
			// OnOpen, OnTake and the cache-type image.
			foreach (frmImportGpx.wpt w in selectedWpts)
			{
				//Zones
				Zone z = new Zone(w.name, w.longdesc,
					new ZoneShape(ZoneTypes.Vector, DimensionTypes.TwoD, DistanceUom.Feet));
				z.ShowContainedObjects = ShowObjectTypes.OnProximity;
				z.OriginalPoint = new ZonePoint(w.lat, w.lon, 0);
				// Four corner points 125 feet from the waypoint, because GeneratePoints offsets by
				// half the given distance.
				z.ZonePointCollection = GeneratePoints(z.OriginalPoint, 250);
				z.DistanceRange = -1; // apply the event everywhere, -1 being unlimited			
				z.OnProximityRange = 500;
				z.DistanceRangeUom = DistanceUom.Feet;
				z.OnProximityRangeUom = DistanceUom.Feet;
				z.OutOfRangeName = z.Name;
				z.InRangeName = z.Name;
				z.SetPositionTo = true;
				
				CEObject overviewCache = new CEObject("Overview", z.Description);
				overviewCache.Content = overviewCache.Description;
				z.CEObjects.Add(overviewCache);
				
				// Adds a Logs page only when the waypoint has log entries; each entry becomes
				// date, type and text lines followed by a blank line.
				if (w.logs.Count > 0)
				{
					CEObject overviewLogs = new CEObject("Logs", 
						"Top 5 Log Entries for the Cache");
					StringBuilder lb = new StringBuilder();
					foreach(frmImportGpx.geocacheLogEntry l in w.logs)
					{
						lb.Append(l.date.ToString() + "\r\n" + l.type + "\r\n" +
							  l.text + "\r\n\r\n");
					}
					overviewLogs.Content = lb.ToString();
					z.CEObjects.Add(overviewLogs);
				}

				// the guide character is in every Zone
				z.Inventory.Add(characterSignal.Id);

				SetStatus("Creating a Container Item from the Cache...");

				//Item that is in the Zone
				// create the Player the proper items/inventory
				Item ItemObject = new Item(w.name + " - Container", w.longdesc);
				// The container is hidden until the zone's OnEnter action from CreateZoneEvents
				// makes it visible.
				ItemObject.Visible = false;
				z.Inventory.Add(ItemObject.Id);

				SetStatus("Creating Cache Item...");
				Item cacheItem = new Item("Chochki - " + z.Name,
					"A little Chochki inside the cache");
				cacheItem.Visible = false;
				cacheItem.MediaId = zmediaChochki.Id;
				z.Inventory.Add(cacheItem.Id);
				// The cache item is listed both in the zone's inventory and in the container's
				// inventory.
				ItemObject.Inventory.Add(cacheItem.Id);
				
				cartridge.Items.Add(cacheItem);

				// Zone events are built before the zone is added; they reference the container so
				// that entering the zone can reveal it.
				CreateZoneEvents(z, zMediaChar, ItemObject);

				// Add the Container To the Game of type Cache
				cartridge.Zones.Add(z);

				SetStatus("Creating an Item for the Player...");
				Item playerItem = new Item("My Item - " + z.Name,
					"An item that I can use with the cache container");
				playerItem.Visible = true;
				playerItem.MediaId = zmediaMyItem.Id;
					// create an AddInventory Action for the Item
				ActionItem aiPlIt = new ActionItem(playerItem, "AddInventory", null);
				// Queued into the cartridge's OnStart, so the player begins with one such item for
				// every cache.
				aiPlIt.Parameter = "Player";
				
				startcondition.ActionList.Add(aiPlIt);

				cartridge.Items.Add(playerItem);

				// Item/OnUseWith Event - check to see if we can open the item
				Condition onUseWith = new Condition("OnUseWith");
				onUseWith.Target = ItemObject;

				Evaluate zeInZoneEvaluation = new Evaluate();
				zeInZoneEvaluation.Source = "Player";
				zeInZoneEvaluation.SourceType = "Player";
				zeInZoneEvaluation.Parameter = z.Id;
				zeInZoneEvaluation.Op = Operators.Equal;
				zeInZoneEvaluation.Keyword = "InZone";
				onUseWith.EvaluateList.Add(zeInZoneEvaluation);

				Evaluate zeItemUsageEvaluation = new Evaluate();
				zeItemUsageEvaluation.Source = playerItem.Id.ToString();
				zeItemUsageEvaluation.SourceType = "Item";
				zeItemUsageEvaluation.Parameter = z.Id.ToString();
				zeItemUsageEvaluation.Op = Operators.Equal;
				zeItemUsageEvaluation.Keyword = "NotInZone";
				onUseWith.EvaluateList.Add(zeItemUsageEvaluation);

				Evaluate zeItemUsageEvaluation2 = new Evaluate();
				zeItemUsageEvaluation2.Source = playerItem.Id;
				zeItemUsageEvaluation2.SourceType = "Item";
				zeItemUsageEvaluation2.Parameter = ItemObject.Id.ToString();
				zeItemUsageEvaluation2.Op = Operators.Equal;
				zeItemUsageEvaluation2.Keyword = "UseObject";
				onUseWith.EvaluateList.Add(zeItemUsageEvaluation2);

				// remove the item from the player inventory
				ActionItem aiIUW = new ActionItem(playerItem, "RemoveInventory", null);
				aiIUW.Parameter = "Player";
				onUseWith.ActionList.Add(aiIUW);

				// add the item to the cache Zone
				aiIUW = new ActionItem(playerItem, "AddInventory", z);
				onUseWith.ActionList.Add(aiIUW);

				// decrement the number of items left.
				aiIUW = new ActionItem(numItemsLeft, "Decrement", null);
				aiIUW.Parameter = "1";
				onUseWith.ActionList.Add(aiIUW);

				// make the "used" item un-Visible, so it can't be re-used
				aiIUW = new ActionItem(playerItem, "Visible", null);
				aiIUW.Parameter = "false";
				onUseWith.ActionList.Add(aiIUW);

				// show a MessageBox
				aiIUW = new ActionItem(zMediaChar, "MessageBox", Choices.Ok, false);
				aiIUW.Parameter = "You've put " + playerItem.Name + " in the cache. Now, don't forget to take something out.";
				onUseWith.ActionList.Add(aiIUW);

				// synch CMachine to the Player
				aiIUW = new ActionItem(cartridge, "Synch", null);
				onUseWith.ActionList.Add(aiIUW);

				ItemObject.Conditions.Add(onUseWith);

				// add as Item
				cartridge.Items.Add(ItemObject);
				
				SetStatus("Creating a Task...");
				// Task Creation
				Task taskCache = new Task("Find Cache: " + z.Name, 
					"Find the " + w.name + " and collect an item.");
				taskCache.Active = true;
				taskCache.Visible = true;
				taskCache.MediaId = zmediaTask.Id;
				cartridge.Tasks.Add(taskCache);

				// Item/OnOpen Event - show the Item for taking
				Condition onOpen = new Condition("OnOpen");
				onOpen.Target = ItemObject;

				ActionItem aiOO = new ActionItem(cacheItem, "Visible", null);
				aiOO.Parameter = "true";
				onOpen.ActionList.Add(aiOO);

				aiOO = new ActionItem(ItemObject, "SetProperty", "OpenState");
				aiOO.Parameter = ItemOpenStates.Opened.ToString();
				onOpen.ActionList.Add(aiOO);

				ItemObject.Conditions.Add(onOpen);

				SetStatus("Creating an OnTake for an Item...");
				// Item/OnTake Event - tell the player about the item inside the cache
				Condition onTake = new Condition("OnTake");
				onTake.Target = cacheItem;

				Evaluate zeTaskEvaluation = new Evaluate();
				zeTaskEvaluation.Source = "Player";
				zeTaskEvaluation.SourceType = "Player";
				zeTaskEvaluation.Parameter = playerItem.Id.ToString();
				zeTaskEvaluation.Op = Operators.Equal;
				zeTaskEvaluation.Keyword = "NotHas";
				onTake.EvaluateList.Add(zeTaskEvaluation);

				// add Inventory item to the player
				ActionItem aiOT = new ActionItem(cacheItem, "AddInventory", null);
				aiOT.Parameter = "Player";
				onTake.ActionList.Add(aiOT);

				// use this reference to Remove the Inventory from the Zone
				// "AddInventory" has a reciprocal event that removes the Item
				// from the Zone when the Player accepts it
				aiOT = new ActionItem();
				aiOT.EventName = "RemoveInventory";
				aiOT.Source = cacheItem;
				aiOT.Target = z;
				onTake.ActionList.Add(aiOT);

				// Correct the Task
				aiOT = new ActionItem(taskCache, "Correct", null);
				aiOT.Parameter = CorrectStates.Correct;
				onTake.ActionList.Add(aiOT);

				// Mark the Task as Complete
				aiOT = new ActionItem(taskCache, "Status", null);
				aiOT.Parameter = TaskStatus.Complete;
				onTake.ActionList.Add(aiOT);

				// Close the Container
				aiOT = new ActionItem(ItemObject, "SetProperty", "OpenState", false);
				aiOT.Parameter = "Closed";
				onTake.ActionList.Add(aiOT);

				
				// Synch the cartridge so the Task can Update
				aiOT = new ActionItem(cartridge, "Synch", null);
				onTake.ActionList.Add(aiOT);
				
				aiOT = new ActionItem(zMediaChar, "MessageBox", Choices.Ok, false);
				aiOT.Parameter = "You can't take something out until you put something in!";
				onTake.ActionListFalse.Add(aiOT);

				// Add the OnTake event to the cached item
				cacheItem.Conditions.Add(onTake);

				// A waypoint whose type matches no CacheTypes.txt row gets a default struct with a
				// null typename, so its zone and container keep no type image.
				cacheType = GetCacheType(w.cachetype);
				
				if (cacheType.typename != null)
				{
					bool found = false;
					ZMedia zMediaCacheType = new ZMedia();
				
					// The first waypoint of a given type creates the media and registers it in
					// both lists; later waypoints of that type reuse the same Id. For example,
					// five caches of one type add a single media entry.
					foreach (ZMedia m in cacheTypesMedia)
					{
						if (m.Name == cacheType.typename)
						{
							zMediaCacheType = m;
							found = true;
							break;
						}
					}
					
					if (!found)
					{
						zMediaCacheType = new ZMedia(cacheType.typename, cacheType.typename);
						zMediaObject = new ZMediaObject();
						zMediaObject.Filename = cacheType.filename;
						zMediaObject.MediaType = MediaTypes.png;
						zMediaCacheType.ZMediaObjects.Add(zMediaObject);
					
						z.MediaId = zMediaCacheType.Id;
						ItemObject.MediaId = zMediaCacheType.Id;
						cartridge.Media.Add(zMediaCacheType);
						cacheTypesMedia.Add(zMediaCacheType);
					}
					else
					{
						z.MediaId = zMediaCacheType.Id;
						ItemObject.MediaId = zMediaCacheType.Id;
					}
				}

				// Progress advances only after the waypoint is fully built, including its media.
				SetProgress();
			}

			// all the caches are finished, create our CartridgeComplete variable
			SystemVariable finishVar = new SystemVariable("CartridgeComplete",
				"System Variable, used by the Author. Auto Created");
			finishVar.Visible = false;
			finishVar.Type = VariableTypes.Flag;
			finishVar.Data = false;
			// The flag is added only if no system variable with the same name exists; the list is
			// created first when it is null.
			bool alreadyHas = false;
			if (cartridge.SystemVariables == null)
			{
				cartridge.SystemVariables = new List<SystemVariable>();
			}
			foreach (SystemVariable sv in cartridge.SystemVariables)
			{
				if (sv.Name == finishVar.Name)
				{
					alreadyHas = true;
					break;
				}
			}
			if (!alreadyHas)
			{
				cartridge.SystemVariables.Add(finishVar);
			}
			// Called after all zones, items, tasks, media and variables are added; the OnTalk and
			// OnStart conditions are attached after this call.
			cartridge.LoadObjectTable(cartridge);
			
			#region Create a Character OnTalk Event so the Player can get help
			SetStatus("Creating an OnTalk for a Character...");
			// Character/OnTalk Event - 
			Condition onTalk = new Condition("OnTalk");
			onTalk.Target = characterSignal;

			ActionItem aiTalk = new ActionItem(zMediaChar, "MessageBox", Choices.Ok, false);
			aiTalk.Parameter = "Keep moving towards the zone. There's a cache in that zone and when you find it, there will be a surprise.";
			onTalk.ActionList.Add(aiTalk);

			characterSignal.Conditions.Add(onTalk);

			// Add the Cartridge OnStart Event
			cartridge.Conditions.Add(startcondition);

			#endregion

			#region save images to app dir
			// save all the Embedded Resources as images in the app dir
			Bitmap bmpTemp = new Bitmap(
				Assembly.GetExecutingAssembly().
				GetManifestResourceStream("ZonesAuthor.wizards.Geocaching.resources.signal.PNG")
				);
			
			// Images go to the startup folder, under the same file names the media objects above
			// use; btnSave_Click copies them from here.
			string appDir = Application.StartupPath;

			string imageName = Path.Combine(appDir, "signal.png");
			// bitmap created, save it
			bmpTemp.Save(imageName);

			// Save My Item image
			bmpTemp = new Bitmap(
				Assembly.GetExecutingAssembly().
				GetManifestResourceStream("ZonesAuthor.wizards.Geocaching.resources.lackeycoin.PNG")
				);
			
						imageName = Path.Combine(appDir, "lackeycoin.png");
			// bitmap created, save it
			bmpTemp.Save(imageName);

			// Save Cartridge Banner
			bmpTemp = new Bitmap(
				Assembly.GetExecutingAssembly().
				GetManifestResourceStream("ZonesAuthor.wizards.Geocaching.resources.cartridge_banner.PNG")
				);
			
						imageName = Path.Combine(appDir, "cartridge_banner.png");
			// bitmap created, save it
			bmpTemp.Save(imageName);

			// Save Chochki
			bmpTemp = new Bitmap(
				Assembly.GetExecutingAssembly().
				GetManifestResourceStream("ZonesAuthor.wizards.Geocaching.resources.chochki.png")
				);
			
						imageName = Path.Combine(appDir, "chochki.png");
			// bitmap created, save it
			bmpTemp.Save(imageName);

			// Save Task image
			bmpTemp = new Bitmap(
				Assembly.GetExecutingAssembly().
				GetManifestResourceStream("ZonesAuthor.wizards.Geocaching.resources.task.PNG")
				);
			
						imageName = Path.Combine(appDir, "task.png");
			// bitmap created, save it
			bmpTemp.Save(imageName);
			
			// Cache-type images come from resource names built as the namespace prefix plus the
			// Filename from CacheTypes.txt, so that column must match an embedded resource
			// exactly.
			foreach (ZMedia m in cacheTypesMedia)
			{
				foreach (ZMediaObject o in (ArrayList)(m.ZMediaObjects))
				{
					if (o.Filename != null)
					{
						bmpTemp = new Bitmap(
							Assembly.GetExecutingAssembly().GetManifestResourceStream(
							"ZonesAuthor.wizards.Geocaching.resources." + o.Filename)
							);
						imageName = Path.Combine(appDir, o.Filename);
						// bitmap created, save it
						bmpTemp.Save(imageName);
					}
				}
			}
			#endregion
			SetStatus("Finished Creating the New Cartridge");
			// Save becomes available only here, after every step of the build has run.
			btnSave.Enabled = true;
		
		}
		/// <summary>
		/// Only the first and last positions after the sort decide the result, which is their
		/// midpoint. For example, (47.0, -122.0) and (47.2, -122.4) give (47.1, -122.2). The caller
		/// has already ruled out an empty list.
		/// </summary>
		private ZonePoint GetStartingPosFromWpts()
		{
			PositionCollection pc = new PositionCollection();
			Position p = new Position();
			
			foreach (frmImportGpx.wpt w in selectedWpts)
			{
				p = new Position();
				p.Latitude = (Latitude)w.lat;
				p.Longitude = (Longitude)w.lon;
				pc.Add(p);
			}
			
			pc.Sort(new ZonePointComparer(true));
			
			double midLat = (pc.First.Latitude.DecimalDegrees + pc.Last.Latitude.DecimalDegrees) / 2;
			double midLon = (pc.First.Longitude.DecimalDegrees + pc.Last.Longitude.DecimalDegrees) /2;
			
			return new ZonePoint(midLat, midLon, 0.0d);
		}
		// for use on a Zone
		private void CreateZoneEvents(Zone zone, ZMedia zMediaChar, Item item)
		{
			SetStatus("Creating Events for the Zone...");
			SetStatus("Creating an OnDistance Event...");
			Condition zoneCondDistance = new Condition("OnDistance");
			zoneCondDistance.Target = zone;
			ActionItem action = null;
			action = new ActionItem(zMediaChar, "MessageBox", Choices.Ok, false);
			action.Parameter = "You're getting close!";

			zoneCondDistance.ActionList.Add(action);
			
			zone.Conditions.Add(zoneCondDistance);

			SetStatus("Creating an OnProximity Event...");
			Condition zoneCondProximity = new Condition("OnProximity");
			zoneCondProximity.Target = zone;
			ActionItem action2 = null;
			action2 = new ActionItem(zMediaChar, "MessageBox", Choices.Ok, false);
			action2.Parameter = "The zone is somewhere near here, I can sense it!";

			zoneCondProximity.ActionList.Add(action2);
			
			zone.Conditions.Add(zoneCondProximity);

			SetStatus("Creating an OnEnter Event...");
			Condition zoneConditionOnEnter = new Condition("OnEnter");
			zoneConditionOnEnter.Target = zone;
			ActionItem action3 = null;
			action3 = new ActionItem(zMediaChar, "MessageBox", Choices.Ok, false);
			action3.Parameter = "You've arrived at the Cache, Congratulations, you did it!";
			zoneConditionOnEnter.ActionList.Add(action3);

			// add an action to show any items in this zone
			ActionItem action5 = new ActionItem(item, "Visible","");
			action5.Parameter = "true";
			action5.Reciprocal = false; // Only run this action, don't call it
			zoneConditionOnEnter.ActionList.Add(action5); // add it to the OnEnter Event

			zone.Conditions.Add(zoneConditionOnEnter);
		}
		/// <summary>
		/// Returns four corners at headings 315, 45, 135 and 225 (NW, NE, SE, SW), each distFt/2
		/// from the original point. The switch changes the heading only after the offset is
		/// computed, so the first corner uses 315. Heading 225 has no case, but the loop ends right
		/// after it is used.
		/// </summary>
		ZonePointCollection GeneratePoints(ZonePoint originalPoint, double distFt)
		{
			ZonePointCollection newZPC = new ZonePointCollection();

			int heading = 315; // used for the first point, this is NW
			double lat = originalPoint.Latitude;
			double lon = originalPoint.Longitude;
			Utils.OffsetPoint op = new Utils.OffsetPoint();
			ArrayList offsetList = new ArrayList();

			for(int i=0;i<4;i++)
			{
				Utils.CalculateOffset(distFt/2, heading, lon, lat, 
								ref op);
				
				// move around the clock
				switch(heading)
				{
					case 45: heading = 135; break;  // NE => SE
					case 135: heading = 225; break; // SE : SW
					case 315: heading = 45; break;  // NW => NE
				}
				
				Utils.LatLonPoint llp = new Utils.LatLonPoint();
				// Coordinates are rounded to five decimals by formatting and parsing again, e.g.
				// 47.1234567 becomes 47.12346.
				llp.lat = Convert.ToDouble(op.lat.ToString("##.#####"));
				llp.lon = Convert.ToDouble(op.lon.ToString("###.#####"));
				offsetList.Add(llp);
			}

			foreach (Utils.LatLonPoint p in offsetList)
			{
				ZonePoint zp = new ZonePoint(p.lat, p.lon, 0);
				newZPC.Add(zp);
			}
			
			return newZPC;
		}
	
	/// <summary>
	/// Makes the built cartridge the builder's open cartridge and writes it where the user chooses,
	/// with the images it shows copied beside it (label6), then closes.
	/// </summary>
	void btnSave_Click(object sender, EventArgs e)
	{
		// Cancelling the dialog writes nothing and leaves the form open.
		if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
		{
			return;
		}
		cartridge.FileName = saveFileDialog1.FileName;
		// The shared instance is cleared before the built cartridge is assigned, and the
		// assignment comes before LuaOutput writes the file.
		CartridgeData.Instance.Clear();
		CartridgeData.Instance.Cartridge = cartridge;
		new LuaOutput(cartridge).WriteData();
		ZIReg.WriteMRUFile(cartridge.FileName);
		string dir = Path.GetDirectoryName(cartridge.FileName);
		// A plain string comparison of folders; when the cartridge is saved into the startup
		// folder itself, nothing is copied and the images are left in place.
		if (dir != Application.StartupPath)
		{
			foreach (ZMedia m in cartridge.Media)
			{
				foreach (ZMediaObject o in (ArrayList)(m.ZMediaObjects))
				{
					// Copies every media file of the cartridge, including the banner, character,
					// item, task and cache-type images, and overwrites existing files.
					File.Copy(Path.Combine(Application.StartupPath, o.Filename), Path.Combine(dir, o.Filename), true);
				}
			}
			DeleteTempBmps();
		}
		FileSaved = true;
		// Setting DialogResult closes the modal form with OK.
		this.DialogResult = DialogResult.OK;
	}

	/// <summary>
	/// The Cancel button's DialogResult closes the form; before that, this handler removes any
	/// images a build wrote to the startup folder.
	/// </summary>
	void button2_Click(object sender, EventArgs e)
	{
		DeleteTempBmps();
	}
	
	/// <summary>
	/// File.Delete does not throw for a missing file, so this also runs when no build happened; the
	/// guard covers cacheTypesMedia still being null before the first build.
	/// </summary>
	void DeleteTempBmps()
	{
		string appDir = Application.StartupPath;

		File.Delete(Path.Combine(appDir, "signal.png"));
		File.Delete(Path.Combine(appDir, "lackeycoin.png"));
		File.Delete(Path.Combine(appDir, "cartridge_banner.png"));
		File.Delete(Path.Combine(appDir, "chochki.png"));
		File.Delete(Path.Combine(appDir, "task.png"));
			
		if (cacheTypesMedia != null)
		{
			foreach (ZMedia m in cacheTypesMedia)
			{
				foreach (ZMediaObject o in (ArrayList)(m.ZMediaObjects))
				{
					if (o.Filename != null)
					{
						File.Delete(Path.Combine(appDir, o.Filename));
					}
				}
			}
		}
	}
	/// <summary>
	/// Reads "typename,filename" rows. Newlines are stripped and the text is split on carriage
	/// returns, and the loop skips the last piece, which is empty when the text ends with a line
	/// break.
	/// </summary>
	void LoadCacheTypes()
	{
		char[] delim = {'\r'};
		string cts = GetFromResources("ZonesAuthor.wizards.Geocaching.resources.CacheTypes.txt");
		cts = cts.Replace("\n", "");
		
		string[] ctRows = cts.Split(delim);
		cacheTypes = new List<CacheType>();
		for (int i = 0;i<ctRows.Length-1;i++)
		{
			string[] type = ctRows[i].Split(new char[] {','});
			
			CacheType newType = new CacheType();
			
			newType.typename = type[0].Trim();
			newType.filename = type[1].Trim();
			cacheTypes.Add(newType);
		}
	}
	/// <summary>
	/// States rows are "id,name,shortname" and countries rows are "id,name", split the same way as
	/// the cache types; a first column that is not a number makes Convert.ToInt32 throw.
	/// </summary>
	void LoadStatesCountries()
	{
		char[] delim = {'\r'};
		string s = GetFromResources("ZonesAuthor.resources.states.csv");
		string c = GetFromResources("ZonesAuthor.resources.countries.csv");

		s = s.Replace("\n","");
		string[] stateRows = s.Split(delim);

		states = new List<State>();
		for(int i=0;i<stateRows.Length-1;i++)
		{
			string[] stateWrds = stateRows[i].Split(new char[]{','});
			
			State ns = new State();
			ns.id = Convert.ToInt32(stateWrds[0]);
			ns.name = stateWrds[1];
			ns.shortname = stateWrds[2];
			states.Add(ns);
		}

		c = c.Replace("\n", "");
		string[] countryRows = c.Split(delim);

		countries = new List<Country>();
		for(int i=0;i<countryRows.Length-1;i++)
		{
			string[] countryWrds = countryRows[i].Split(new char[]{','});
			
			Country nc = new Country();
			nc.id = Convert.ToInt32(countryWrds[0]);
			nc.name = countryWrds[1];
			
			countries.Add(nc);
		}
	}
	/// <summary>
	/// A missing resource yields a null stream, so the StreamReader constructor throws; the catch
	/// rethrows with the resource name included.
	/// </summary>
	string GetFromResources(string resourceName)
	{
		Assembly currentAssem = this.GetType().Assembly;
		
		using (Stream s = currentAssem.GetManifestResourceStream(resourceName))
		{
			try
			{
				using (StreamReader sr = new StreamReader(s))
				{
					return sr.ReadToEnd();
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Error retrieving from Resources. Tried '" + resourceName + "'" +
					"\r\n" + ex.ToString());
			}
		}
	}
	
	/// <summary>
	/// An exact, case-sensitive name match that returns the first matching row; otherwise it
	/// returns 1.
	/// </summary>
	int GetState(string state)
	{
		foreach (State s in states)
		{
			if (state == s.name)
			{
				return s.id;
			}
		}
		return 1;
	}
	/// <summary>
	/// An exact, case-sensitive name match that returns the first matching row; otherwise it
	/// returns -1.
	/// </summary>
	int GetCountry(string country)
	{
		foreach (Country c in countries)
		{
			if (country == c.name)
			{
				return c.id;
			}
		}
		return -1;
	}	
	/// <summary>
	/// A case-insensitive substring match that returns the first table row whose name contains the
	/// given type. For example, "traditional" matches a row named "Traditional Cache". An empty
	/// type matches the first row, and a null type throws.
	/// </summary>
	CacheType GetCacheType(string type)
	{
		string lType = type.ToLower();
		
		foreach (CacheType c in cacheTypes)
		{
			if (c.typename.ToLower().IndexOf(lType) > -1)
			{
				return c;
			}
		}
		return new CacheType();
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	/// <summary>
	/// Layout built by the designer; Create and Save start disabled, the cache list allows no
	/// selection, and the progress bar and its label start hidden.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGeoCartridge));
		this.label1 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.btnImportCache = new System.Windows.Forms.Button();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.lblCacheCount = new System.Windows.Forms.Label();
		this.lstCaches = new System.Windows.Forms.ListBox();
		this.label3 = new System.Windows.Forms.Label();
		this.btnCreateCartridge = new System.Windows.Forms.Button();
		this.groupBox2 = new System.Windows.Forms.GroupBox();
		this.txtBuildStatus = new System.Windows.Forms.TextBox();
		this.button2 = new System.Windows.Forms.Button();
		this.label4 = new System.Windows.Forms.Label();
		this.txtCartridgeName = new System.Windows.Forms.TextBox();
		this.pictureBox1 = new System.Windows.Forms.PictureBox();
		this.label5 = new System.Windows.Forms.Label();
		this.btnSave = new System.Windows.Forms.Button();
		this.label6 = new System.Windows.Forms.Label();
		this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
		this.progressBar1 = new System.Windows.Forms.ProgressBar();
		this.lblProgress = new System.Windows.Forms.Label();
		this.groupBox1.SuspendLayout();
		this.groupBox2.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
		this.SuspendLayout();
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(12, 9);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(478, 63);
		this.label1.TabIndex = 0;
		this.label1.Text = resources.GetString("label1.Text");
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.label2.Location = new System.Drawing.Point(15, 82);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(226, 13);
		this.label2.TabIndex = 1;
		this.label2.Text = "Step 1. Import a cache from a Gpx File";
		// 
		// btnImportCache
		// 
		this.btnImportCache.Location = new System.Drawing.Point(249, 78);
		this.btnImportCache.Name = "btnImportCache";
		this.btnImportCache.Size = new System.Drawing.Size(126, 23);
		this.btnImportCache.TabIndex = 0;
		this.btnImportCache.Text = "Import Caches...";
		this.btnImportCache.UseVisualStyleBackColor = true;
		this.btnImportCache.Click += new System.EventHandler(this.btnImportCache_Click);
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.lblCacheCount);
		this.groupBox1.Controls.Add(this.lstCaches);
		this.groupBox1.Location = new System.Drawing.Point(15, 114);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(489, 162);
		this.groupBox1.TabIndex = 3;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Imformation about the Caches";
		// 
		// lblCacheCount
		// 
		this.lblCacheCount.AutoSize = true;
		this.lblCacheCount.Location = new System.Drawing.Point(9, 142);
		this.lblCacheCount.Name = "lblCacheCount";
		this.lblCacheCount.Size = new System.Drawing.Size(0, 13);
		this.lblCacheCount.TabIndex = 1;
		// 
		// lstCaches
		// 
		this.lstCaches.FormattingEnabled = true;
		this.lstCaches.Location = new System.Drawing.Point(9, 20);
		this.lstCaches.Name = "lstCaches";
		this.lstCaches.SelectionMode = System.Windows.Forms.SelectionMode.None;
		this.lstCaches.Size = new System.Drawing.Size(474, 121);
		this.lstCaches.TabIndex = 0;
		// 
		// label3
		// 
		this.label3.AutoSize = true;
		this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.label3.Location = new System.Drawing.Point(15, 327);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(324, 13);
		this.label3.TabIndex = 4;
		this.label3.Text = "Step 3. Click to Create a new Cartridge from the caches";
		// 
		// btnCreateCartridge
		// 
		this.btnCreateCartridge.Enabled = false;
		this.btnCreateCartridge.Location = new System.Drawing.Point(15, 353);
		this.btnCreateCartridge.Name = "btnCreateCartridge";
		this.btnCreateCartridge.Size = new System.Drawing.Size(144, 23);
		this.btnCreateCartridge.TabIndex = 2;
		this.btnCreateCartridge.Text = "Create Cartridge";
		this.btnCreateCartridge.UseVisualStyleBackColor = true;
		this.btnCreateCartridge.Click += new System.EventHandler(this.btnCreateCartridge_Click);
		// 
		// groupBox2
		// 
		this.groupBox2.Controls.Add(this.txtBuildStatus);
		this.groupBox2.Location = new System.Drawing.Point(15, 383);
		this.groupBox2.Name = "groupBox2";
		this.groupBox2.Size = new System.Drawing.Size(489, 108);
		this.groupBox2.TabIndex = 6;
		this.groupBox2.TabStop = false;
		this.groupBox2.Text = "Status";
		// 
		// txtBuildStatus
		// 
		this.txtBuildStatus.Location = new System.Drawing.Point(9, 19);
		this.txtBuildStatus.Multiline = true;
		this.txtBuildStatus.Name = "txtBuildStatus";
		this.txtBuildStatus.ReadOnly = true;
		this.txtBuildStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.txtBuildStatus.Size = new System.Drawing.Size(474, 81);
		this.txtBuildStatus.TabIndex = 0;
		// 
		// button2
		// 
		this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.button2.Location = new System.Drawing.Point(315, 593);
		this.button2.Name = "button2";
		this.button2.Size = new System.Drawing.Size(75, 23);
		this.button2.TabIndex = 4;
		this.button2.Text = "Cancel";
		this.button2.UseVisualStyleBackColor = true;
		this.button2.Click += new System.EventHandler(this.button2_Click);
		// 
		// label4
		// 
		this.label4.AutoSize = true;
		this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.label4.Location = new System.Drawing.Point(15, 295);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(193, 13);
		this.label4.TabIndex = 9;
		this.label4.Text = "Step 2. Name your new cartridge";
		// 
		// txtCartridgeName
		// 
		this.txtCartridgeName.Location = new System.Drawing.Point(213, 291);
		this.txtCartridgeName.Name = "txtCartridgeName";
		this.txtCartridgeName.Size = new System.Drawing.Size(291, 20);
		this.txtCartridgeName.TabIndex = 1;
		this.txtCartridgeName.TextChanged += new System.EventHandler(this.txtCartridgeName_TextChanged);
		// 
		// pictureBox1
		// 
		this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
		this.pictureBox1.Location = new System.Drawing.Point(516, 9);
		this.pictureBox1.Name = "pictureBox1";
		this.pictureBox1.Size = new System.Drawing.Size(78, 116);
		this.pictureBox1.TabIndex = 11;
		this.pictureBox1.TabStop = false;
		// 
		// label5
		// 
		this.label5.AutoSize = true;
		this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.label5.Location = new System.Drawing.Point(15, 522);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(191, 13);
		this.label5.TabIndex = 12;
		this.label5.Text = "Step 4. Save your new Cartridge";
		// 
		// btnSave
		// 
		this.btnSave.Enabled = false;
		this.btnSave.Location = new System.Drawing.Point(172, 593);
		this.btnSave.Name = "btnSave";
		this.btnSave.Size = new System.Drawing.Size(137, 23);
		this.btnSave.TabIndex = 3;
		this.btnSave.Text = "Save the Cartridge";
		this.btnSave.UseVisualStyleBackColor = true;
		this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
		// 
		// label6
		// 
		this.label6.Location = new System.Drawing.Point(18, 538);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(556, 34);
		this.label6.TabIndex = 14;
		this.label6.Text = "Note: To create the images for this cartridge, you must create a folder and then " +
		"save the cartridge to that folder. Then, the images for this cartridge will be s" +
		"aved in that folder.";
		// 
		// saveFileDialog1
		// 
		this.saveFileDialog1.DefaultExt = "lua";
		this.saveFileDialog1.Filter = "Cartridge Files|*.lua";
		this.saveFileDialog1.Title = "Save your New Cartridge";
		// 
		// progressBar1
		// 
		this.progressBar1.Location = new System.Drawing.Point(15, 498);
		this.progressBar1.Name = "progressBar1";
		this.progressBar1.Size = new System.Drawing.Size(246, 10);
		this.progressBar1.TabIndex = 15;
		this.progressBar1.Visible = false;
		// 
		// lblProgress
		// 
		this.lblProgress.AutoSize = true;
		this.lblProgress.Location = new System.Drawing.Point(266, 495);
		this.lblProgress.Name = "lblProgress";
		this.lblProgress.Size = new System.Drawing.Size(0, 13);
		this.lblProgress.TabIndex = 16;
		this.lblProgress.Visible = false;
		// 
		// frmGeoCartridge
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(639, 624);
		this.Controls.Add(this.lblProgress);
		this.Controls.Add(this.progressBar1);
		this.Controls.Add(this.label6);
		this.Controls.Add(this.btnSave);
		this.Controls.Add(this.label5);
		this.Controls.Add(this.pictureBox1);
		this.Controls.Add(this.txtCartridgeName);
		this.Controls.Add(this.label4);
		this.Controls.Add(this.button2);
		this.Controls.Add(this.groupBox2);
		this.Controls.Add(this.btnCreateCartridge);
		this.Controls.Add(this.label3);
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.btnImportCache);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.label1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmGeoCartridge";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Create a Cartridge from Geocaches";
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		this.groupBox2.ResumeLayout(false);
		this.groupBox2.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	}
}
