/*
 * Shows the high-score table after a round and lets the player type a name for the new entry.
 * Start sets the render size and the camera. Update then waits two updates and builds the table
 * once. It reads a DES-encrypted XML list from the user's application data folder, places a new
 * entry scored at the kill counter plus one, and adds text actors for every row to both the
 * Background and light layers. Later updates edit the name at newIndex through the actor named
 * "high". Enter fills an empty name from settings, saves the list with the same cipher and starts
 * a timer that exits the game.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Kitae;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using Color = Microsoft.Xna.Framework.Color;

namespace Damage {
	public class HighscoreScene : Scene {
		float zoomCurrent;

		Vector2Range zoomRange = new Vector2Range(Vector2.Zero, Vector2.Zero, InterpolationMethod.SmoothStep), zoomLocationRange = new Vector2Range(Vector2.Zero, Vector2.Zero, InterpolationMethod.SmoothStep);

		Vector2 totalZoom = new Vector2(2.0f, 2.0f), totalZoom2 = new Vector2(4.0f / 3.0f, 4.0f / 3.0f), roomOffset = new Vector2(0.0f, 0.0f); Vector2 defaultCameraLocation;
		float zoomSpeed = 0.02f;
		public Scene scanlines;
		public MiniTimer hiTimer = new MiniTimer(true, 2000);
		/// <summary>
		/// ready allows name editing once the table is built. readyout is set by Enter: it stops
		/// editing, hides the cursor and lets exitTimer end the game.
		/// </summary>
		bool ready, readyout;
		public MiniTimer exitTimer = new MiniTimer(true, 2000);
		int cucount;
		bool loadhi = true;
		/// <summary>
		/// Index in HighscoreList of the entry being named. Index 20 is the 21st row, which is
		/// shown as "XX.".
		/// </summary>
		int newIndex = 21;
		Game game;
		/// <summary>
		/// Counts down one per Update, so the table is built on the second Update, when it first
		/// reaches 0.
		/// </summary>
		int startc = 2;
		float speed = 0.06f;

		//holds HighscoreList
		public List<DMGHighscore> HighscoreList = new List<DMGHighscore>();

		/// <summary>
		/// Casts each held key's enum value straight to a char. Letter keys therefore give
		/// uppercase letters, and D0 to D9 give digits. The caller keeps only A to Z and 0 to 9,
		/// so keypad and function keys, which cast to lowercase letters, are filtered out.
		/// </summary>
		public List<char> GetPressedChars() {
			List<char> result = new List<char>( );
			
			foreach( Keys key in Enum.GetValues( typeof( Keys ) ) ) {
				if( Keyboard.IsKeyPressed( key ) ) {
					result.Add( ( char ) key );
				}
			}
			
			return result;
		}


		public override void Load() {
			// Start and Update use the concrete Game through this field, for its Project, Ticker,
			// Counter and Settings.
			game = Game as Game;
		}
		public override void Start() {
			game.Project.RenderResolution = new Size(1280, 720);
			scanlines = game.Modules["DamageIntro"].Scenes["Scanlines2"];
			hiTimer.Stop();
			hiTimer.Reset();
			// hiTimer is restarted here with a 1000 interval.
			hiTimer.Interval = 1000;
			hiTimer.Start();

			zoomCurrent = 1;
			roomOffset.X = 0.0f;
			roomOffset.Y = -412.0f;



			zoomRange.Start = Vector2.One;
			zoomRange.End = totalZoom2;

			zoomLocationRange.Start = defaultCameraLocation;
			zoomLocationRange.End = roomOffset;

			// The ticker's first camera is placed by interpolating both ranges at zoomCurrent.
			// Update later sets the scene's own camera from the same ranges with totalZoom and a
			// zero offset.
			game.Ticker.Cameras[0].Location = zoomLocationRange.Interpolate(zoomCurrent);
			game.Ticker.Cameras[0].Scale = zoomRange.Interpolate(zoomCurrent);

			game.Ticker.Cameras[0].CustomViewPort = false;
		}
		public override void Stop() {
			
		}
		public override void Update(UpdateState state) {
			base.Update(state);
			int centerX = Game.Project.ScreenResolution.Width  / 2;
			int centerY = Game.Project.ScreenResolution.Height / 2;
			// exitTimer is only restarted by Enter, which also sets readyout, so the game exits
			// once that 3000 interval has passed after submitting.
			if (exitTimer.Enabled && exitTimer.IntervalReached && readyout)
			{
				game.likewindow = true;
				base.Game.Exit();
			}

			
			
			MouseManager mouse = Game.Mouse;
			
			
			// The mouse is pulled back to the screen centre on every update.
			Mouse.SetPosition(centerX, centerY);

			KeyboardManager keyboard = Game.Keyboard;
			
			if (keyboard.IsKeyPressed(Keys.Escape)) {
				base.Game.Exit();
			}

			
			startc--;

			if(startc < 0){
				startc = 0;
			}
			
			// loadhi is cleared inside, so the table is loaded and the actors are created only
			// once.
			if(loadhi == true && startc == 0) {
				Layers["Background"].Visible = true;
				Layers["light"].Visible = true;
				
				loadhi = false;
				zoomCurrent = 1;
				roomOffset.X = 0.0f;	
				roomOffset.Y = 0.0f;
				scanlines.Color = new Color(255, 255, 255, 255);
				
				scanlines.Visible = true;

				
				zoomRange.Start = Vector2.One;
				zoomRange.End = totalZoom;

				zoomLocationRange.Start = defaultCameraLocation;
				zoomLocationRange.End = roomOffset;
				
				Cameras[0].Location = zoomLocationRange.Interpolate(zoomCurrent);
				Cameras[0].Scale = zoomRange.Interpolate(zoomCurrent);
				
				byte[] key = Encoding.ASCII.GetBytes("KEY_HERE");
				byte[] iv = Encoding.ASCII.GetBytes("IV_HERE_");

				//Encrypted Deserialize
				DESCryptoServiceProvider des = new DESCryptoServiceProvider( );
				// The table is stored as XML for List<DMGHighscore>, DES-decrypted while it is
				// read from damage.dat.
				try {
					using( FileStream fs = File.Open(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"DamageEpisode1\damage.dat"), FileMode.Open) )
					using( CryptoStream cs = new CryptoStream( fs, des.CreateDecryptor( key, iv ), CryptoStreamMode.Read ) )
					{
						HighscoreList = ( List<DMGHighscore> ) new XmlSerializer( typeof( List<DMGHighscore> ) ).Deserialize( XmlReader.Create( cs ) );
					}
				}catch( Exception ex ){
					// XmlSerializer reports malformed XML as InvalidOperationException. A missing
					// file, a failed decryption or bad XML leads to a blank table. Any other
					// exception is rethrown.
					if( !( ex is IOException || ex is CryptographicException || ex is InvalidOperationException ) )
						throw;
					// The fallback is 21 rows, all holding this one blank entry with score 0. That
					// matches the 21 rows a saved table keeps.
					DMGHighscore hs = new DMGHighscore( );
					hs.Name = "";
					hs.Score = 0;
					hs.Souls = 0;
                    HighscoreList = new List<DMGHighscore>();
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
					HighscoreList.Add(hs);
				}
				
				// Every label and cell below is a shallow copy of this template actor, added to
				// both layers at the given position.
				TextActor text = game.FindActor("HighscoreText") as TextActor;
				
				TextActor high = ((Actor)text).ShallowCopy(true) as TextActor;
				high.Text = "H I G H S C O R E S";
				high.X = 243.0f;
				high.Y = 4.0f;
				Layers["Background"].Actors.Add(high);
				Layers["light"].Actors.Add(high);
				
				TextActor high1 = ((Actor)text).ShallowCopy(true) as TextActor;
				high1.Text = "MANUALLY";
				high1.X = 407.0f;
				high1.Y = 24.0f;
				Layers["Background"].Actors.Add(high1);
				Layers["light"].Actors.Add(high1);
				TextActor high2 = ((Actor)text).ShallowCopy(true) as TextActor;
				high2.Text = "KILLED";
				high2.X = 407.0f;
				high2.Y = 34.0f;
				Layers["Background"].Actors.Add(high2);
				Layers["light"].Actors.Add(high2);

				TextActor high3 = ((Actor)text).ShallowCopy(true) as TextActor;
				high3.Text = "REAPED";
				high3.X = 479.0f;
				high3.Y = 24.0f;
				Layers["Background"].Actors.Add(high3);
				Layers["light"].Actors.Add(high3);
				TextActor high4 = ((Actor)text).ShallowCopy(true) as TextActor;
				high4.Text = "SOULS";
				high4.X = 479.0f;
				high4.Y = 34.0f;
				Layers["Background"].Actors.Add(high4);
				Layers["light"].Actors.Add(high4);
				
				TextActor high5 = ((Actor)text).ShallowCopy(true) as TextActor;
				high5.Text = "THE POSSESSOR";
				high5.X = 103.0f;
				high5.Y = 34.0f;
				Layers["Background"].Actors.Add(high5);
				Layers["light"].Actors.Add(high5);
				
				int i = 0;
				
				//Add New Submit
				DMGHighscore newEntry = new DMGHighscore();
				newEntry.Name = "";
				// The score is one more than the counter, because the counter itself is only
				// increased when Enter is pressed.
				newEntry.Score = (game.Counter.Kills + 1);
				newEntry.Souls = 0;
				// This finds the first row with a lower score. Ties stay above the new entry.
				// Example: scores 50, 40, 30 and Kills 34 give score 35, so newIndex is 2. If none
				// of the first 20 rows is lower, the search stops at i == 20.
				foreach (var item in HighscoreList)
				{
					if(item.Score < newEntry.Score || i == 20)
					{
						newIndex = i;
						break;
					}
					i++;
				}
				
				// Below row 20 the entry is inserted and the rows under it shift down. At 20 it
				// overwrites the last row in place.
				if(newIndex != 20)
				HighscoreList.Insert(newIndex,newEntry);
				else
				{
					HighscoreList[newIndex].Name = newEntry.Name;
					HighscoreList[newIndex].Score = newEntry.Score;
					HighscoreList[newIndex].Souls = newEntry.Souls;
				}
					
				// After an insert the list can hold 22 rows, so the one pushed past index 20 is
				// dropped.
				if(HighscoreList.Count > 21)
				HighscoreList.RemoveAt( 21 );
				i = 1;
				
				foreach (var item in HighscoreList)
				{		
					TextActor rowNumber = ((Actor)text).ShallowCopy(true) as TextActor;
					// Rows 1 to 20 get numbers "01." to "20.". The 21st row, which holds a score
					// that did not rank, gets "XX.".
					if(i != 21)
					rowNumber.Text = i.ToString("00") + ".";
					else
					rowNumber.Text = "XX.";
					rowNumber.X = 103.0f;
					// Rows are 10 units apart below the header, with i starting at 1: row 1 is at
					// Y 54 and row 21 at Y 254.
					rowNumber.Y = 44 + (i * 10);
					Layers["Background"].Actors.Add(rowNumber);
					Layers["light"].Actors.Add(rowNumber);
					TextActor nick = ((Actor)text).ShallowCopy(true) as TextActor;
					// The new entry's name actor is named "high", so the key handlers can find it
					// by that name in both layers.
					if(i == newIndex+1)
						nick.Name = "high";
					nick.Text = item.Name;
					nick.X = 127.0f;
					nick.Y = 44 + (i * 10);
					Layers["Background"].Actors.Add(nick);
					Layers["light"].Actors.Add(nick);
					TextActor score = ((Actor)text).ShallowCopy(true) as TextActor;
					// Scores and souls are padded to five digits, so 35 shows as "00035".
					score.Text = item.Score.ToString("00000");
					score.X = 407.0f;
					score.Y = 44 + (i * 10);
					Layers["Background"].Actors.Add(score);
					Layers["light"].Actors.Add(score);
					TextActor souls = ((Actor)text).ShallowCopy(true) as TextActor;
					souls.Text = item.Souls.ToString("00000");
					souls.X = 479.0f;
					souls.Y = 44 + (i * 10);
					Layers["Background"].Actors.Add(souls);
					Layers["light"].Actors.Add(souls);
				
					
					i++;
				}

				// The cursor sits 8 units per character to the right of X 128. An empty name puts
				// it at 128, just right of the name column at 127. Every name edit below
				// recomputes it the same way.
				Layers["Background"].Actors["cursor"].X = 188 + (newEntry.Name.Length * 8) - 60;
				// This is the same Y as row newIndex + 1, the row of the new entry.
				Layers["Background"].Actors["cursor"].Y = 44 + ((newIndex+1) * 10);
				ready = true;
			}
			
			
			// The cursor flips visibility once every 11 updates. It stays hidden before the table
			// is built and after Enter.
			if(!readyout && startc == 0){
				if(cucount == 10){
					Layers["Background"].Actors["cursor"].Visible = !Layers["Background"].Actors["cursor"].Visible;
					cucount = 0;
				}else{
					cucount++;
				}
			}else{
				Layers["Background"].Actors["cursor"].Visible = false;
			}

			
				// Everything from here to Enter indexes HighscoreList[newIndex]. These handlers only
				// act while ready is set, and ready is set only after the table is built.
				if(keyboard.IsKeyPressed(Keys.Delete) && ready)
				{
					HighscoreList[newIndex].Name = "";
					Layers["Background"].Actors["high"].TextActor.Text = HighscoreList[newIndex].Name;
					Layers["light"].Actors["high"].TextActor.Text = HighscoreList[newIndex].Name;
					Layers["Background"].Actors["cursor"].X = 188 + (HighscoreList[newIndex].Name.Length * 8) - 60;
				}
			

				// Only the first key in Keys enum order is used on each update.
				List<Char> chars = GetPressedChars( );

				if( chars.Count != 0 ) {
					// Names are limited to 19 characters.
					if(ready && HighscoreList[newIndex].Name.Length < 19){
						if(chars[ 0 ].ToString().Length == 1) {
							// Only A to Z and 0 to 9 are accepted. The Keys values of the letter
							// and D0 to D9 keys are those characters' codes.
							if ((chars[ 0 ] >= '0' && chars[ 0 ] <= '9') || (chars[ 0 ] >= 'A' && chars[ 0 ] <= 'Z'))	{
								HighscoreList[newIndex].Name += chars[ 0 ].ToString();
								Layers["Background"].Actors["high"].TextActor.Text = HighscoreList[newIndex].Name;
								Layers["light"].Actors["high"].TextActor.Text = HighscoreList[newIndex].Name;
								Layers["Background"].Actors["cursor"].X = 188 + (HighscoreList[newIndex].Name.Length * 8) - 60;
							}
						}else {
						if(chars[ 0 ].ToString().Length == 2 && chars[ 0 ].ToString()[ 0 ] == 'D') {
							if (char.IsNumber(chars[ 0 ]) || char.IsLetter(chars[ 0 ]) )	{
								HighscoreList[newIndex].Name += chars[ 0 ].ToString()[1];
								Layers["Background"].Actors["high"].TextActor.Text = HighscoreList[newIndex].Name;
								Layers["light"].Actors["high"].TextActor.Text = HighscoreList[newIndex].Name;
								Layers["Background"].Actors["cursor"].X = 188 + (HighscoreList[newIndex].Name.Length * 8) - 60;
							}
						}
					}
					}
				}

				// Backspace removes the last character, and only when the name is not empty.
				if(keyboard.IsKeyPressed(Keys.Back) && ready && HighscoreList[newIndex].Name.Length > 0)
				{
					HighscoreList[newIndex].Name = HighscoreList[newIndex].Name.Remove(HighscoreList[newIndex].Name.Length - 1);

					Layers["Background"].Actors["high"].TextActor.Text = HighscoreList[newIndex].Name;
					Layers["light"].Actors["high"].TextActor.Text = HighscoreList[newIndex].Name;
					Layers["Background"].Actors["cursor"].X = 188 + (HighscoreList[newIndex].Name.Length * 8) - 60;
				}
				if(keyboard.IsKeyPressed(Keys.Space) && ready && HighscoreList[newIndex].Name.Length < 19)
				{
					HighscoreList[newIndex].Name += " ";
					Layers["Background"].Actors["high"].TextActor.Text = HighscoreList[newIndex].Name;
					Layers["light"].Actors["high"].TextActor.Text = HighscoreList[newIndex].Name;
					Layers["Background"].Actors["cursor"].X = 188 + (HighscoreList[newIndex].Name.Length * 8) - 60;
				}
				
				// Enter submits the name. Clearing ready ends editing, and the 3000 interval
				// starts the wait before exiting.
				if(keyboard.IsKeyPressed(Keys.Enter) && ready)
				{
					exitTimer.Stop();
					exitTimer.Reset();
					exitTimer.Interval = 3000;
					exitTimer.Start();
					ready = false;
					readyout = true;
					
					// An empty name is replaced by the nickname from settings and shown in both
					// layers.
					if(HighscoreList[newIndex].Name.Length < 1)
					{
						HighscoreList[newIndex].Name = game.Settings.Nick;
					Layers["Background"].Actors["high"].TextActor.Text = HighscoreList[newIndex].Name;
					Layers["light"].Actors["high"].TextActor.Text = HighscoreList[newIndex].Name;
					Layers["Background"].Actors["cursor"].X = 188 + (HighscoreList[newIndex].Name.Length * 8) - 60;
					}
					
					
					Sound s = game.FindSound("@DamageCore\\Fart1");
					if (s != null) {
						s.Play();
					}
					
					// The kill counter is increased after the score has already been computed from
					// it.
					game.Counter.Kills++;
					
					
					byte[] key = Encoding.ASCII.GetBytes("KEY_HERE");
				    byte[] iv = Encoding.ASCII.GetBytes("IV_HERE_");
					
					
					
					//Encrypted Serialize
					DESCryptoServiceProvider des = new DESCryptoServiceProvider( );
					try {
						// FileMode.Create truncates any older table. Only IOException is
						// swallowed, so the round still ends if the save fails. The folder is
						// created first, as it does not exist on a first run.
						Directory.CreateDirectory(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DamageEpisode1"));
						using( FileStream fs = File.Open(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"DamageEpisode1\damage.dat"), FileMode.Create) )
						using( CryptoStream cs = new CryptoStream( fs, des.CreateEncryptor( key, iv ), CryptoStreamMode.Write ) )
						{
							XmlSerializer xs = new XmlSerializer( typeof( List<DMGHighscore> ) );
							xs.Serialize( cs, HighscoreList );
							// This writes the final padded DES block before the streams are
							// disposed.
							cs.FlushFinalBlock( );
							
						}
					} catch( IOException ) {
					}
				
				}
				
				// B on any pad exits the game, but only while no pad has A pressed. After Enter, a
				// left mouse press also keeps B from exiting.
				if(!Pads[0].APressed && !Pads[1].APressed && !Pads[2].APressed && !Pads[3].APressed){
					if(mouse.LeftButtonPressed && readyout)
					{

					}else{
						if(Pads[0].BPressed || Pads[1].BPressed || Pads[2].BPressed || Pads[3].BPressed)
						{
							base.Game.Exit();
						}
					}
				}
				
		}
	}
}
