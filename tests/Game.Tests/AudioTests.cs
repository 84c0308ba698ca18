/*
 * Exercises the audio layer, where named clips play as PlayingSound handles on pooled AudioSource
 * streams grouped by StreamGroup. Most tests step time with EngineLoop.Run and read the live
 * AudioSource components to see volume, mute and playback. The constructor runs before every test,
 * as xUnit builds a new instance each time, and resets pause, stream mutes and FX volume and
 * releases streams, since these are static. Two tests go through a PlayerSession instead. They
 * check the printed sound lines, a coroutine waiting on a voice line, and toggles kept in a prefs
 * file across a restart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AudioTests
    {
        public AudioTests()
        {
            PauseManager.SetPause(false);
            AudioControllerBase.MuteAllStreams(false, false);
            AudioController.GetGroup(StreamGroup.FX).SetVolume(1);
            AudioControllerBase.Release(false);
        }

        /// <summary>
        /// Coroutine run inside the session: it plays hp-1 by reflection over the session's own
        /// types and moves the handle to group value 1. It then yields the handle's Wait with
        /// complete and stop callbacks attached, and logs a line once the wait ends.
        /// </summary>
        static IEnumerator Speak(PlayerSession run, List<string> seen)
        {
            dynamic handler = run.Type("OBTAVEL.Audio.AudioControllerBase").GetMethod("Play", new[] { typeof(string) }).Invoke(null, new object[] { "hp-1" });
            yield return handler.Group((dynamic)Enum.ToObject(run.Type("OBTAVEL.StreamGroup"), 1)).Wait()
                .OnComplete((Action)(() => seen.Add("complete"))).OnStop((Action)(() => seen.Add("stop")));
            run.Static("UnityEngine.Debug", "Log", "next step");
        }

        [Fact]
        public void VoiceLinePlaysAndAWaitingCoroutineGoesOnAtItsEnd()
        {
            using var run = PlayerSession.Start("Nowhere");
            var seen = new List<string>();
            run.Static("OBTAVEL.CoroutineHandler", "Start", Speak(run, seen));
            // The voice line is printed as soon as the coroutine starts. Nothing follows within
            // 0.95 s and the log line comes by 1.05 s, so the coroutine resumes at the clip's end,
            // after complete and then stop have run.
            Assert.EndsWith("[sound] hp-1", run.Output);
            Assert.Equal("", run.Do("wait 0.95"));
            Assert.Equal("next step", run.Do("wait 0.1"));
            Assert.Equal(new[] { "complete", "stop" }, seen);
            Assert.Equal(1f, run.Static("OBTAVEL.AudioController", "PlayVoice", "hp-2", 1f, false));
        }

        [Fact]
        public void TheMenusSoundsAndVibroTogglesHoldAcrossARestart()
        {
            // Both sessions share one temporary prefs file, so the toggles saved before quit are
            // read at the second start; the file is deleted at the end.
            string prefs = Path.GetTempFileName();
            using (var run = PlayerSession.Start("MainMenu", prefs: prefs))
            {
                // The appended newline makes the check require the music line to end right there,
                // without a muted mark.
                Assert.Contains("[sound] Kid lounge 1 Loop\n", run.Do("wait 1") + "\n");
                Assert.Contains("[vibrate]", run.Do("click SettingsButton"));
                run.Do("click Sounds");
                run.Do("click Vibro");
                run.Do("quit");
            }
            using (var run = PlayerSession.Start("MainMenu", prefs: prefs))
            {
                // After the restart the music plays muted, mutedMUSIC is stored as 1, and opening
                // settings no longer vibrates.
                Assert.Contains("[sound] Kid lounge 1 Loop (muted)", run.Do("wait 1"));
                Assert.Contains("mutedMUSIC = 1", run.Do("prefs"));
                Assert.DoesNotContain("[vibrate]", run.Do("click SettingsButton"));
            }
            File.Delete(prefs);
        }

        /// <summary>
        /// Returns the first live AudioSource whose clip has the given name, searching the
        /// components of every live object.
        /// </summary>
        static AudioSource Source(string clip)
        {
            return EngineLoop.LiveObjects().SelectMany(o => o.GetComponents<AudioSource>()).First(s => s.clip != null && s.clip.name == clip);
        }

        [Fact]
        public void GroupVolumeAndMuteReachEachStreamButASelfMuteHolds()
        {
            var fx = AudioController.GetGroup(StreamGroup.FX);
            fx.SetVolume(0.5f);
            // The source volume is the group volume times the sound volume times a further 0.8
            // that these numbers show: 0.5 × 0.5 × 0.8 = 0.2, and with the group at 1, 0.4 and
            // 0.8.
            PlayingSound half = AudioController.PlaySound("knopka", StreamGroup.FX, 0.5f, true), full = AudioController.PlaySound("drop", StreamGroup.FX, 1, true);
            Assert.Equal(0.2f, Source("knopka").volume, 4);
            fx.Volume = 1;
            Assert.Equal(new[] { 0.4f, 0.8f }, new[] { Source("knopka").volume, Source("drop").volume });
            // A sound muted on its own stays muted when the group unmutes, while the other sound
            // follows the group; unmuting the sound while the group is muted leaves its source
            // muted.
            half.Mute(true);
            fx.Mute(true);
            fx.Mute(false);
            Assert.Equal(new[] { true, false }, new[] { Source("knopka").mute, Source("drop").mute });
            half.Mute(false);
            fx.Mute(true);
            half.Mute(false);
            Assert.True(Source("knopka").mute);
            // A 2 s fade to 0 starts, and half a second later the volume is set to 1 directly. A
            // second after that the group is still 1 and drop is at 0.8, so the fade no longer
            // applies.
            fx.SetVolume(0, 2);
            EngineLoop.Run(0.5f);
            fx.Volume = 1;
            EngineLoop.Run(1f);
            Assert.Equal((1f, 0.8f), (fx.Volume, Source("drop").volume));
        }

        [Fact]
        public void APooledStreamKeepsNoCallbacksOfItsLastSound()
        {
            var calls = new List<string>();
            // The first sound is stopped twice, and again after its source was reused for drop.
            // Only one stop callback and no complete callback reach the list, and the second sound
            // keeps playing until it ends on its own by 1.1 s.
            PlayingSound first = AudioController.PlaySound("knopka").OnComplete(() => calls.Add("first complete")).OnStop(() => calls.Add("first stop"));
            AudioSource source = Source("knopka");
            first.Stop().Stop();
            PlayingSound second = AudioController.PlaySound("drop");
            Assert.Same(source, Source("drop"));
            first.Stop();
            Assert.True(second.IsPlaying() && !first.IsPlaying());
            EngineLoop.Run(1.1f);
            Assert.False(second.IsPlaying());
            Assert.Equal(new[] { "first stop" }, calls);
        }

        [Fact]
        public void ACustomSourceLeavesItsGroupOnStop()
        {
            var group = new AudioStreamContainer(new AudioGroupSettings(false, false, 1), "Custom");
            var own = new GameObject("own").AddComponent<AudioSource>();
            // Builds a stream over the test's own AudioSource through the non-public constructor
            // and Play method. While it plays, the group mute reaches the source. After Stop, the
            // group neither counts it nor changes its mute or volume, yet setting the stream's
            // volume still writes 0.3 to the source.
            var stream = (AudioStream)Activator.CreateInstance(typeof(AudioStream), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { own, group, true }, null);
            var sound = (PlayingSound)typeof(AudioStream).GetMethod("Play", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(stream, new object[] { AudioController.Play("knopka"), true });
            Assert.True(sound.TryGetSource(out var found) && found == own);
            group.Mute(true);
            Assert.True(own.mute && group.IsSoundPlayingAny());
            sound.Stop();
            group.Mute(false);
            group.SetVolume(0.5f);
            stream.volume = 0.3f;
            Assert.Equal((true, 0.3f, false), (own.mute, own.volume, group.IsSoundPlayingAny()));
        }

        [Fact]
        public void AFadeOutOfAOneShotIsShortenedToTheTimeLeft()
        {
            // knopka lasts about one second. Stopped at 0.5 s with a 2 s fade, its fade is cut to
            // the time left, so it is below half volume 0.25 s later and has ended by 0.55 s. The
            // looped drop fades the full 2 s.
            PlayingSound once = AudioController.PlaySound("knopka"), looped = AudioController.PlaySound("drop", StreamGroup.FX, 1, true);
            EngineLoop.Run(0.5f);
            once.Stop(2);
            looped.Stop(2);
            EngineLoop.Run(0.25f);
            Assert.True(Source("knopka").volume < 0.5f && Source("drop").volume > 0.6f);
            EngineLoop.Run(0.3f);
            Assert.True(!once.IsPlaying() && looped.IsPlaying());
            EngineLoop.Run(1.5f);
            Assert.False(looped.IsPlaying());
            // At pitch 2 the one-second clip lasts 0.5 s, so after 0.3 s, TimeLeft gives 0.2.
            PlayingSound fast = AudioController.PlaySound("knopka").Pitch(2);
            EngineLoop.Run(0.3f);
            Assert.Equal(0.2f, fast.TimeLeft(), 2);
            // After StopSound ends a 5 s fade early, a new looped sound plays at the full 0.8 a
            // second later, so the old fade does not carry over.
            AudioController.PlaySound("drop", StreamGroup.FX, 1, true).Stop(5).Stop(5);
            EngineLoop.Run(0.1f);
            AudioControllerBase.StopSound("drop");
            PlayingSound next = AudioController.PlaySound("stick", StreamGroup.FX, 1, true);
            EngineLoop.Run(1f);
            Assert.Equal((true, 0.8f), (next.IsPlaying(), Source("stick").volume));
        }

        [Fact]
        public void AWaitOnASoundHoldsThroughThePauseUnlessTheSoundPlaysOnPastIt()
        {
            // Moving the enumerator tells whether a wait on the sound would go on. After 1.1 s of
            // paused time the paused voice still holds, while the click that ignores the pause has
            // finished. Once unpaused, the voice runs out within a second.
            PlayingSound voice = AudioController.PlaySound("hp-1");
            EngineLoop.Run(0.1f);
            PauseManager.SetPause(true);
            PlayingSound click = AudioController.Play("knopka").IgnorePause(true).Start();
            EngineLoop.Run(1.1f);
            Assert.Equal((true, false), (((IEnumerator)voice).MoveNext(), ((IEnumerator)click).MoveNext()));
            PauseManager.SetPause(false);
            EngineLoop.Run(1f);
            Assert.False(((IEnumerator)voice).MoveNext());
        }

        [Fact]
        public void ASequencePlaysItsClipsInTurnForItsFullLength()
        {
            // A sequence's length is the sum of its clips, 1 + 1 = 2, which the float conversion
            // also gives. It moves to drop after about 1 s and stops after the second clip. When
            // looped, it is back on knopka at 2.1 s.
            PlayingSound sequence = AudioController.Play(new[] { "knopka", "drop" }).Start();
            Assert.Equal((2f, 2f, "knopka"), (sequence.Length(), (float)sequence, sequence.Clip().name));
            EngineLoop.Run(1.1f);
            Assert.Equal("drop", sequence.Clip().name);
            EngineLoop.Run(1f);
            Assert.False(sequence.IsPlaying());
            PlayingSound looped = AudioController.Play(new[] { "knopka", "drop" }).Loop(true).Start();
            EngineLoop.Run(2.1f);
            Assert.Equal("knopka", looped.Clip().name);
        }

        [Fact]
        public void StopSoundMatchesAnyCaseInEveryGroupAndCountsTheStopped()
        {
            // Name matching ignores case and covers both the FX and VOICE groups. StopSound
            // returns how many sounds it stopped, 3 and then 0. An unknown name still yields a
            // handle whose float value is 0.
            AudioController.PlaySound("knopka", StreamGroup.FX, 1, true);
            AudioController.PlaySound("knopka", StreamGroup.FX, 1, true);
            AudioController.PlaySound("KNOPKA", StreamGroup.VOICE, 1, true);
            Assert.True(AudioController.IsSoundPlaying("Knopka"));
            Assert.Equal(3, AudioControllerBase.StopSound("KnopKa"));
            Assert.Equal(0, AudioControllerBase.StopSound("knopka"));
            Assert.False(AudioController.IsSoundPlaying("knopka"));
            Assert.Equal(0f, (float)AudioController.PlaySound("no such sound"));
        }

        [Fact]
        public void ANameArrayPlaysOneNamePickedFromFirstToLastIncluded()
        {
            string[] names = { "knopka", "drop", "stick" };
            // Thirty picks through this overload give exactly drop and stick and never knopka,
            // while the overload ending in 0, 0 picks knopka.
            var picked = Enumerable.Range(0, 30).Select(_ => AudioController.PlaySound(names, StreamGroup.FX, 1)).Select(sound => sound.Clip().name).Distinct().OrderBy(n => n);
            Assert.Equal(new[] { "drop", "stick" }, picked);
            Assert.Equal("knopka", AudioController.PlaySound(names, StreamGroup.FX, 0, 0).Clip().name);
        }

        [Fact]
        public void MusicPlaysOneAtATimeAndOnlyVoicesOrAllButMusicAreReleased()
        {
            // A second music play stops the first. Release with onlyVoices stops the voice and
            // keeps FX, and Release(false) stops FX but keeps the music. A music play with
            // duplicates disallowed does not start while phone plays.
            PlayingSound first = AudioControllerBase.PlayMusic("Kid lounge 1 Loop", 1, true), second = AudioControllerBase.PlayMusic("phone", 1, true);
            PlayingSound fx = AudioController.PlaySound("stick", StreamGroup.FX, 1, true), voice = AudioController.PlaySound("hp-3", StreamGroup.VOICE, 1, true);
            Assert.False(first.IsPlaying());
            AudioController.Release(onlyVoices: true);
            Assert.Equal((true, false), (fx.IsPlaying(), voice.IsPlaying()));
            AudioControllerBase.Release(false);
            Assert.Equal((false, true), (fx.IsPlaying(), second.IsPlaying()));
            Assert.False(AudioController.Play("phone").Group(StreamGroup.MUSIC).AllowDuplicate(false).Start().IsPlaying());
            // Music survives Release(false), which the constructor uses, so the music group is
            // released here so it does not carry into the next test.
            AudioController.Release(StreamGroup.MUSIC);
        }
    }
}
