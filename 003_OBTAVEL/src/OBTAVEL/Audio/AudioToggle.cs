/*
 * Keeps a toggle in step with the sound-effects mute state or the vibration setting and writes
 * user changes back. Awake deactivates the object for Music and, for Vibro, on platforms Vibration
 * does not allow. OnEnable loads the current state into the toggle. A true toggle value means
 * muted or vibration off.
 */
using UnityEngine;

namespace OBTAVEL.Audio
{
	[AddComponentMenu( "Audio/Audio Toggle", 100 )]
	public class AudioToggle : ToggleButton
	{
		public enum Toggles
		{
			Music, Sounds, Vibro
		}

		public Toggles ToggleType;
		/// <summary>
		/// False while the toggle is being loaded, so loading is not treated as a user change.
		/// </summary>
		private bool active;

		protected override void Awake()
		{
			if (ToggleType == Toggles.Music 
                || (ToggleType == Toggles.Vibro && !Vibration.IsAllowPlatform( Application.platform ) ))
			{
				gameObject.SetActive( false );
				return;
			}

			base.Awake();
		}

		private void OnEnable()
		{
			SetValues();
		}

		private void SetValues()
		{
			// If SetToggle raises OnValueChanged, the false flag turns that call into a no-op.
			active = false;
            bool value = false;
			switch (ToggleType)
			{
				case Toggles.Music:
					value = AudioController.GetGroup( StreamGroup.MUSIC ).IsMuted();
					break;
				case Toggles.Sounds:
					value = AudioController.GetGroup( StreamGroup.FX ).IsMuted();
					break;
				case Toggles.Vibro:
					value = !Vibration.IsEnabled();
					break;
			}

			SetToggle( value );
			active = true;
		}

		protected override void OnValueChanged( bool param )
		{
			if (active)
			{
				// Music needs no case because Music toggles are deactivated in Awake.
				switch (ToggleType)
				{
					case Toggles.Sounds:
						AudioControllerBase.MuteAllStreams( param, true );
						break;
					case Toggles.Vibro:
						Vibration.SetEnabled( !param, true );
						break;
				}
			}
		}
	}
}
