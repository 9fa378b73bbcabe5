using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Inspector holder for clips; at Start it hands them to the static AudioReference so any code
	/// can play them.
	/// </summary>
	public class AssetLoader : MonoBehaviour
	{
		[SerializeField]
		private AudioClip ahYaa;

		[SerializeField]
		private AudioClip banzai;

		[SerializeField]
		private AudioClip checkpoint;

		[SerializeField]
		private AudioClip checkupointo;

		[SerializeField]
		private AudioClip chomp_1;

		[SerializeField]
		private AudioClip chomp_2;

		[SerializeField]
		private AudioClip chomp_3;

		[SerializeField]
		private AudioClip chomp_4;

		[SerializeField]
		private AudioClip cochonnerie;

		[SerializeField]
		private AudioClip dead;

		[SerializeField]
		private AudioClip dontLetThemTouchYourBalls;

		[SerializeField]
		private AudioClip finishto;

		[SerializeField]
		private AudioClip freshMeat;

		[SerializeField]
		private AudioClip horse;

		[SerializeField]
		private AudioClip ieeaaahhh;

		[SerializeField]
		private AudioClip nomNomNom;

		[SerializeField]
		private AudioClip nyangNyang;

		[SerializeField]
		private AudioClip soDesuNe;

		[SerializeField]
		private AudioClip speedUp;

		[SerializeField]
		private AudioClip speedUp_2;

		[SerializeField]
		private AudioClip toasty;

		[SerializeField]
		private AudioClip yatta;

        [SerializeField]
        private AudioClip rainbowPickup;

        [SerializeField]
        private AudioClip itai;

        [SerializeField]
        private AudioClip pouf;

        [SerializeField]
        private AudioClip readySetSwim;
		
		[SerializeField]
		private AudioClip music;


		// Use this for initialization
		public void Start()
		{
			// Must run before any Play call or music toggle; until then the clips and
			// musicReference are null.
			this.LoadSounds();
		}

		/// <summary>
		/// Assign the clips to the statically defined clips
		/// </summary>
		private void LoadSounds()
		{
			// Copies each inspector clip into its static slot; a clip left empty in the inspector
			// stays unassigned there.
			AudioReference.SetAhYaa(this.ahYaa);
			AudioReference.SetBanzai(this.banzai);
			AudioReference.SetCheckPoint(this.checkpoint);
			AudioReference.SetCheckupointo(this.checkupointo);
			AudioReference.SetChomp_1(this.chomp_1);
			AudioReference.SetChomp_2(this.chomp_2);
			AudioReference.SetChomp_3(this.chomp_3);
			AudioReference.SetChomp_4(this.chomp_4);
			AudioReference.SetCochonnerie(this.cochonnerie);
			AudioReference.SetDead(this.dead);
			AudioReference.SetDontLetThemTouchYourBalls(this.dontLetThemTouchYourBalls);
			AudioReference.SetFinishto(this.finishto);
			AudioReference.SetFreshMeat(this.freshMeat);
			AudioReference.SetHorse(this.horse);
			AudioReference.SetIeeaaahhh(this.ieeaaahhh);
			AudioReference.SetNomNomNom(this.nomNomNom);
			AudioReference.SetNyangNyang(this.nyangNyang);
			AudioReference.SetSoDesuNe(this.soDesuNe);
			AudioReference.SetSpeedUp(this.speedUp);
			AudioReference.SetSpeedUp_2(this.speedUp_2);
			AudioReference.SetToasty(this.toasty);
			AudioReference.SetYatta(this.yatta);
            // This call also creates the Music object and starts playback.
            AudioReference.SetCombatMusic(this.music);

            AudioReference.SetRainbowPickup(this.rainbowPickup);
            AudioReference.SetItai(this.itai);
            AudioReference.SetPouf(this.pouf);
            AudioReference.SetReadySetSwim(this.readySetSwim);
		}

	}

	/// <summary>
	/// Holds all audio clips of the game
	/// </summary>
	public static class AudioReference
	{
		/// <summary>
		/// Static clip slots shared by every caller. They are filled by AssetLoader and kept across
		/// scene loads.
		/// </summary>
		private static AudioClip ahYaa;
		private static AudioClip banzai;
		private static AudioClip checkPoint;
		private static AudioClip checkupointo;
		private static AudioClip chomp_1;
		private static AudioClip chomp_2;
		private static AudioClip chomp_3;
		private static AudioClip chomp_4;
		private static AudioClip cochonnerie;
		private static AudioClip dead;
		private static AudioClip dontLetThemTouchYourBalls;
		private static AudioClip finishto;
		private static AudioClip freshMeat;
		private static AudioClip horse;
		private static AudioClip ieeaaahhh;
		private static AudioClip nomNomNom;
		private static AudioClip nyangNyang;
		private static AudioClip soDesuNe;
		private static AudioClip speedUp;
		private static AudioClip speedUp_2;
		private static AudioClip toasty;
		private static AudioClip yatta;
        private static AudioClip rainbowPickup;
        private static AudioClip itai;
        private static AudioClip pouf;
        private static AudioClip readySetSwim;
		/// <summary>
		/// Assigned only by SetCombatMusic; every music call below needs it to be set first.
		/// </summary>
		private static AudioSource musicReference;

		/// <summary>
		/// Effects play by default; ToggleSound flips this for all effect calls at once.
		/// </summary>
		[SerializeField]
		private static bool playSound = true;

		/// <summary>
		/// Copied into the source only when SetCombatMusic builds it.
		/// </summary>
		[SerializeField]
		private static bool loopMusic = true;

		#region Music

		/// <summary>
		/// Starts and stops the music
		/// </summary>
		public static void ToggleCombatMusic()
		{
			// Pauses if playing, otherwise plays; SetCombatMusic must have run first.
			if (musicReference.isPlaying)
			{
				musicReference.Pause();
			}
			else
			{
				musicReference.Play();
			}
		}

		/// <summary>
		/// Set the combat music, this function is to be called on initialisation
		/// </summary>
		/// <param name="combatMusicClip"></param>
		public static void SetCombatMusic(AudioClip combatMusicClip)
		{
			// Each call creates another Music object, and musicReference keeps only the newest
			// one.
			var musicGameObject = new GameObject("Music");
			musicReference = musicGameObject.AddComponent<AudioSource>();

			musicReference.clip = combatMusicClip;
			musicReference.volume = 0.6f;
			musicReference.loop = loopMusic;
			// Starts at once; with loopMusic at its default of true, the track repeats.
			musicReference.Play();
		}

		/// <summary>
		/// Change the musique's speed progressively on it's playback
		/// </summary>
		public static void AugmentMusicPitch()
		{
		    // Adds 0.001 times GameSpeed per call and is never reset here. For example, GameSpeed
		    // 2 adds 0.002 per call, so 500 calls raise pitch from 1 to 2.
		    musicReference.pitch += (float)(0.001 * Piranha.PiranhaGameManager.GameFlowController.GameSpeed);
		}

		/// <summary>
		/// Toggles the regular music playback
		/// </summary>
		public static void ToggleMusic()
		{
			// Same pause and play switch as ToggleCombatMusic, on the same source.
			if (musicReference.isPlaying)
			{
				musicReference.Pause();
			}
			else
			{
				musicReference.Play();
			}
		}

		#endregion

		#region Effects

		/// <summary>
		/// Toggles the effects playback
		/// </summary>
		public static void ToggleSound()
		{
			// Only effect calls check this; music keeps playing either way.
			playSound = !playSound;
		}

		#region Play functions

		public static void PlayAhYaa(Vector3 position)
		{
			// Effects play at 0.4 unless noted otherwise; the volume is a 0 to 1 scale.
			PlaySound(ahYaa, position, 0.4f);
		}

		/// <summary>
		/// Call to set AhYaa resource, should be called on initialisation only
		/// </summary>
		/// <param name="ahYaa"></param>
		public static void SetAhYaa(AudioClip ahYaa)
		{
			// Setters only store the reference; the next Play call uses the new clip.
			AudioReference.ahYaa = ahYaa;
		}

		public static void PlayBanzai(Vector3 position)
		{
			PlaySound(banzai, position, 0.4f);
		}

		/// <summary>
		/// Call to set Banzai resource, should be called on initialisation only
		/// </summary>
		/// <param name="banzai"></param>
		public static void SetBanzai(AudioClip banzai)
		{
			AudioReference.banzai = banzai;
		}

		public static void PlayCheckPoint(Vector3 position)
		{
			PlaySound(checkPoint, position, 0.4f);
		}

		/// <summary>
		/// Call to set CheckPoint resource, should be called on initialisation only
		/// </summary>
		/// <param name="checkPoint"></param>
		public static void SetCheckPoint(AudioClip checkPoint)
		{
			AudioReference.checkPoint = checkPoint;
		}

		public static void PlayCheckPointo(Vector3 position)
		{
			PlaySound(checkupointo, position, 0.4f);
		}

		/// <summary>
		/// Call to set Checkupointo resource, should be called on initialisation only
		/// </summary>
		/// <param name="checkupointo"></param>
		public static void SetCheckupointo(AudioClip checkupointo)
		{
			AudioReference.checkupointo = checkupointo;
		}

		public static void PlayChomp_1(Vector3 position)
		{
			// Chomps play at 0.2, quieter than the usual 0.4.
			PlaySound(chomp_1, position, 0.2f);
		}

		/// <summary>
		/// Call to set Chomp_1 resource, should be called on initialisation only
		/// </summary>
		/// <param name="chomp_1"></param>
		public static void SetChomp_1(AudioClip chomp_1)
		{
			AudioReference.chomp_1 = chomp_1;
		}

		public static void PlayChomp_2(Vector3 position)
		{
			PlaySound(chomp_2, position, 0.2f);
		}

		/// <summary>
		/// Call to set Chomp_2 resource, should be called on initialisation only
		/// </summary>
		/// <param name="chomp_2"></param>
		public static void SetChomp_2(AudioClip chomp_2)
		{
			AudioReference.chomp_2 = chomp_2;
		}

		public static void PlayChomp_3(Vector3 position)
		{
			PlaySound(chomp_3, position, 0.2f);
		}

		/// <summary>
		/// Call to set Chomp_3 resource, should be called on initialisation only
		/// </summary>
		/// <param name="chomp_3"></param>
		public static void SetChomp_3(AudioClip chomp_3)
		{
			AudioReference.chomp_3 = chomp_3;
		}

		public static void PlayChomp_4(Vector3 position)
		{
			PlaySound(chomp_4, position, 0.2f);
		}

		/// <summary>
		/// Call to set Chomp_4 resource, should be called on initialisation only
		/// </summary>
		/// <param name="chomp_4"></param>
		public static void SetChomp_4(AudioClip chomp_4)
		{
			AudioReference.chomp_4 = chomp_4;
		}

		public static void PlayCochonnerie(Vector3 position)
		{
			PlaySound(cochonnerie, position, 0.4f);
		}

		/// <summary>
		/// Call to set Cochonnerie resource, should be called on initialisation only
		/// </summary>
		/// <param name="cochonnerie"></param>
		public static void SetCochonnerie(AudioClip cochonnerie)
		{
			AudioReference.cochonnerie = cochonnerie;
		}

		public static void PlayDead(Vector3 position)
		{
			PlaySound(dead, position, 0.4f);
		}

		/// <summary>
		/// Call to set Dead resource, should be called on initialisation only
		/// </summary>
		/// <param name="dead"></param>
		public static void SetDead(AudioClip dead)
		{
			AudioReference.dead = dead;
		}

		public static void PlayDontLetThemTouchYourBalls(Vector3 position)
		{
			PlaySound(dontLetThemTouchYourBalls, position, 0.4f);
		}

		/// <summary>
		/// Call to set DontLetThemTouchYourBalls resource, should be called on initialisation only
		/// </summary>
		/// <param name="dontLetThemTouchYourBalls"></param>
		public static void SetDontLetThemTouchYourBalls(AudioClip dontLetThemTouchYourBalls)
		{
			AudioReference.dontLetThemTouchYourBalls = dontLetThemTouchYourBalls;
		}

		public static void PlayFinishto(Vector3 position)
		{
			PlaySound(finishto, position, 0.4f);
		}

		/// <summary>
		/// Call to set Finishto resource, should be called on initialisation only
		/// </summary>
		/// <param name="finishto"></param>
		public static void SetFinishto(AudioClip finishto)
		{
			AudioReference.finishto = finishto;
		}

		public static void PlayFreshMeat(Vector3 position)
		{
			PlaySound(freshMeat, position, 0.4f);
		}

		/// <summary>
		/// Call to set FreshMeat resource, should be called on initialisation only
		/// </summary>
		/// <param name="freshMeat"></param>
		public static void SetFreshMeat(AudioClip freshMeat)
		{
			AudioReference.freshMeat = freshMeat;
		}

		public static void PlayHorse(Vector3 position)
		{
			PlaySound(horse, position, 0.4f);
		}

		/// <summary>
		/// Call to set Horse resource, should be called on initialisation only
		/// </summary>
		/// <param name="horse"></param>
		public static void SetHorse(AudioClip horse)
		{
			AudioReference.horse = horse;
		}

		public static void PlayIeeaaahhh(Vector3 position)
		{
			PlaySound(ieeaaahhh, position, 0.4f);
		}

		/// <summary>
		/// Call to set Ieeaaahhh resource, should be called on initialisation only
		/// </summary>
		/// <param name="ieeaaahhh"></param>
		public static void SetIeeaaahhh(AudioClip ieeaaahhh)
		{
			AudioReference.ieeaaahhh = ieeaaahhh;
		}

		public static void PlayNomNomNom(Vector3 position)
		{
			PlaySound(nomNomNom, position, 0.4f);
		}

		/// <summary>
		/// Call to set NomNomNom resource, should be called on initialisation only
		/// </summary>
		/// <param name="nomNomNom"></param>
		public static void SetNomNomNom(AudioClip nomNomNom)
		{
			AudioReference.nomNomNom = nomNomNom;
		}

		public static void PlayNyangNyang(Vector3 position)
		{
			PlaySound(nyangNyang, position, 0.4f);
		}

		/// <summary>
		/// Call to set NyangNyang resource, should be called on initialisation only
		/// </summary>
		/// <param name="nyangNyang"></param>
		public static void SetNyangNyang(AudioClip nyangNyang)
		{
			AudioReference.nyangNyang = nyangNyang;
		}

		public static void PlaySoDesuNe(Vector3 position)
		{
			PlaySound(soDesuNe, position, 0.4f);
		}

		/// <summary>
		/// Call to set SoDesuNe resource, should be called on initialisation only
		/// </summary>
		/// <param name="soDesuNe"></param>
		public static void SetSoDesuNe(AudioClip soDesuNe)
		{
			AudioReference.soDesuNe = soDesuNe;
		}

		public static void PlaySpeedUp(Vector3 position)
		{
			PlaySound(speedUp, position, 0.4f);
		}

		/// <summary>
		/// Call to set SpeedUp resource, should be called on initialisation only
		/// </summary>
		/// <param name="speedUp"></param>
		public static void SetSpeedUp(AudioClip speedUp)
		{
			AudioReference.speedUp = speedUp;
		}

		public static void PlaySpeedUp_2(Vector3 position)
		{
			PlaySound(speedUp_2, position, 0.4f);
		}

		/// <summary>
		/// Call to set SpeedUp_2 resource, should be called on initialisation only
		/// </summary>
		/// <param name="speedUp_2"></param>
		public static void SetSpeedUp_2(AudioClip speedUp_2)
		{
			AudioReference.speedUp_2 = speedUp_2;
		}

		public static void PlayToasty(Vector3 position)
		{
			PlaySound(toasty, position, 0.4f);
		}

		/// <summary>
		/// Call to set Toasty resource, should be called on initialisation only
		/// </summary>
		/// <param name="toasty"></param>
		public static void SetToasty(AudioClip toasty)
		{
			AudioReference.toasty = toasty;
		}

		public static void PlayYatta(Vector3 position)
		{
			// Yatta plays at 0.2, like the chomps.
			PlaySound(yatta, position, 0.2f);
		}

		/// <summary>
		/// Call to set Yatta resource, should be called on initialisation only
		/// </summary>
		/// <param name="yatta"></param>
		public static void SetYatta(AudioClip yatta)
		{
			AudioReference.yatta = yatta;
		}

        public static void PlayRainbowPickup(Vector3 position)
        {
            PlaySound(rainbowPickup, position, 0.4f);
        }

        /// <summary>
        /// Call to set RainbowPickup resource, should be called on initialisation only
        /// </summary>
        /// <param name="rainbowPickup"></param>
        public static void SetRainbowPickup(AudioClip rainbowPickup)
        {
            AudioReference.rainbowPickup = rainbowPickup;
        }

        public static void PlayItai(Vector3 position)
        {
            // At 0.5, louder than the other effects.
            PlaySound(itai, position, 0.5f);
        }

        /// <summary>
        /// Call to set Itai resource, should be called on initialisation only
        /// </summary>
        /// <param name="itai"></param>
        public static void SetItai(AudioClip itai)
        {
            AudioReference.itai = itai;
        }

        public static void PlayPouf(Vector3 position)
        {
            // 0.3 here and for ReadySetSwim.
            PlaySound(pouf, position, 0.3f);
        }

        /// <summary>
        /// Call to set Pouf resource, should be called on initialisation only
        /// </summary>
        /// <param name="pouf"></param>
        public static void SetPouf(AudioClip pouf)
        {
            AudioReference.pouf = pouf;
        }

        public static void PlayReadySetSwim(Vector3 position)
        {
            PlaySound(readySetSwim, position, 0.3f);
        }

        /// <summary>
        /// Call to set ReadySetSwim resource, should be called on initialisation only
        /// </summary>
        /// <param name="readySetSwim"></param>
        public static void SetReadySetSwim(AudioClip readySetSwim)
        {
            AudioReference.readySetSwim = readySetSwim;
        }

        #endregion

        /// <summary>
        /// Play a clip
        /// </summary>
        /// <param name="sound"></param>
        /// <param name="position"></param>
        private static void PlaySound(AudioClip sound, Vector3 position)
		{
			AudioSource.PlayClipAtPoint(sound, position);
		}

		/// <summary>
		/// Play a clip while scaling it's volume
		/// </summary>
		/// <param name="sound"></param>
		/// <param name="position"></param>
		/// <param name="volume"></param>
		private static void PlaySound(AudioClip sound, Vector3 position, float volume)
		{
			// Muted effects are skipped entirely, not played at zero volume.
			if (playSound)
			{
				// PlayClipAtPoint creates a temporary object at position and destroys it when the
				// clip ends, so overlapping calls play together.
				AudioSource.PlayClipAtPoint(sound, position, volume);
			}
		}
		#endregion

	}
}
