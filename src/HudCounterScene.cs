/*
 * Drives the HUD kill counter: five rolling digit sprites and a pressure gauge in the HudTicker
 * scene's Counter layer. Each time Kills is set it stores the new total and queues one pressure
 * pulse. On each update, queued pulses become bits in a 60-update history. The count of set bits,
 * capped at 29, picks the gauge frame. The digits roll toward Kills one frame per step, 17 frames
 * per kill, with carries passing from c5 up to c1.
 */
using Kitae;
using Microsoft.Xna.Framework;

namespace Damage {
	public class HudCounterScene : Scene {
		TextActor counter;
		SpriteActor c1, c2, c3, c4, c5, pressure;
		bool playmusic;
		
		int killcounter, c1step, c2step, c3step, c4step, c5step, idleUpdates = 0, pressurevalue = 0, rollDelay;
		long pressureHistory;
		int memberKills;
		
		public override void Load() {
			counter = this["Counter"]["Counter"] as TextActor;
			c1 =  Parent.Scenes["HudTicker"]["Counter"]["C1"] as SpriteActor;
			c2 =  Parent.Scenes["HudTicker"]["Counter"]["C2"] as SpriteActor;
			c3 =   Parent.Scenes["HudTicker"]["Counter"]["C3"] as SpriteActor;
			c4 =   Parent.Scenes["HudTicker"]["Counter"]["C4"] as SpriteActor;
			c5 =   Parent.Scenes["HudTicker"]["Counter"]["C5"] as SpriteActor;
			pressure =   Parent.Scenes["HudTicker"]["Counter"]["Pressure"] as SpriteActor;	
			
			idleUpdates = 0;
			pressurevalue = 0;
			c5step = 17;
			
			Clear( );
		}
		
		public override void Update(UpdateState state) {
			// pressureHistory is a bit history, one bit per update. A bit is set while kills are
			// still pending from the Kills setter.
			pressureHistory <<= 1;

			if( pressurevalue != 0 ) {
				pressurevalue--;
				pressureHistory |= 1L;
			}

			long mask = 1L;

			int count = 0;
			int i;
			for( i = 0; i < 60; i++ ) {
				if( (pressureHistory & mask) != 0L )
					count++;

				mask <<= 1;
			}

			if( count >= 29 )
				count = 29;

			// More pending kills mean a shorter wait between steps. With one pending, a step waits
			// until idleUpdates reaches 3. With four or more, it steps on every update. When
			// nothing is pending, the last delay is kept.
			int pendingKills = Kills - killcounter;
			if(pendingKills == 1)
			rollDelay = 3;
			if(pendingKills == 2)
			rollDelay = 2;
			if(pendingKills == 3)
			rollDelay = 1;
			if(pendingKills == 4)
			rollDelay = 0;
			if(pendingKills == 5)
			rollDelay = 0;
			if(pendingKills > 5)
			rollDelay = 0;
			pressure.FrameIndex = count;
			if(killcounter < Kills)
			{
				if(idleUpdates >= rollDelay)
				{
					idleUpdates = 0;
					
					c5.FrameIndex += 1;
					c5step--;
					if(c5step == 0)
					{
						c5step = 17;
						killcounter++;
					}
					// Each digit sprite has 170 frames, 17 per kill. After nine kills c5 is at
					// frame 153, so frame 154 starts the carry. c4 then takes its 17 steps while
					// c5 rolls on to 170 and wraps to 0.
					if(c5.FrameIndex == 170)
					c5.FrameIndex = 0;
					
					if(c5.FrameIndex == 154)
					c4step = 17;
					
				if(c4step > 0)
				{
						c4step -= 1;
						c4.FrameIndex += 1;
						if(c4.FrameIndex == 170)
							c4.FrameIndex = 0;
						if(c4.FrameIndex == 154){
							c3step = 17;
							Sound s = Parent.FindSound("Boxing");
							if (s != null) {
								s.Play();
							}
						}
				}
					
				if(c3step > 0)
				{
						c3step -= 1;
						c3.FrameIndex += 1;
						if(c3.FrameIndex == 170)
							c3.FrameIndex = 0;
						if(c3.FrameIndex == 154)
							c2step = 17;
					}
				if(c2step > 0)
				{
						c2step -= 1;
						c2.FrameIndex += 1;
						if(c2.FrameIndex == 170)
							c2.FrameIndex = 0;
						if(c2.FrameIndex == 154)
							c1step = 17;
					}
				if(c1step > 0)
				{
						c1step -= 1;
						c1.FrameIndex += 1;
						if(c1.FrameIndex == 170)
							c1.FrameIndex = 0;
					}
				}else{
					idleUpdates++;
				}
			}
			base.Update(state);
				
		}
		
		public int Kills {
			get {
				return memberKills;
			} set {
				memberKills = value;
				pressurevalue++;
			}
		}
		public void Clear() {
			// Assigning Kills queues a pressure pulse, so pressurevalue has to be cleared after
			// this line.
			Kills = 0;
			killcounter = 0;
			pressurevalue = 0;
		}
	}
}
