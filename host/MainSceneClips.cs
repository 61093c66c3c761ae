using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The scene's placeholder clips and animator controllers: each clip has the name the scripts
	/// play, a length and the events the scripts are written to receive; the animators have the
	/// triggers and states (with their StateMachineBehaviours) the scripts set and expect.
	/// </summary>
	public static class Clips
	{
		public const float PageTransition = 0.25f;

		/// <summary>Teammate finishing moves at the shooting spots: dunks and alley-oops (with their hoop and camera clips).</summary>
		public static readonly string[] Dunks = { "bball_team_dunk_1", "bball_team_dunk_2", "bball_team_dunk_3" };
		public static readonly string[] AltDunks = { "bball_team_alley_oop_1", "bball_team_alley_oop_2", "bball_team_alley_oop_3" };
		public static readonly string[] Blocks = { "bball_defender_block_1", "bball_defender_block_2", "bball_defender_block_3" };
		public static readonly string[] AltBlocks = { "bball_defender_jump_1", "bball_defender_jump_2", "bball_defender_jump_3" };

		public static AnimationEvent Ev(float time, string function, int intParameter = 0, string stringParameter = null)
		{
			return new AnimationEvent { time = time, functionName = function, intParameter = intParameter, stringParameter = stringParameter };
		}

		public static AnimationClip Clip(string name, float length, bool loop, params AnimationEvent[] events)
		{
			var clip = new AnimationClip { name = name, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once };
			foreach (AnimationEvent e in events)
			{
				clip.AddEvent(e);
			}
			return clip;
		}

		/// <summary>An Animation holding the clips (none plays until a script asks).</summary>
		public static Animation Animation(GameObject go, params AnimationClip[] clips)
		{
			Animation anim = go.AddComponent<Animation>();
			anim.playAutomatically = false;
			foreach (AnimationClip clip in clips)
			{
				anim.AddClip(clip, clip.name);
			}
			return anim;
		}

		/// <summary>Clip events that show (Activate) or hide (Deactivate) an object under the track's root.</summary>
		public static AnimationEvent Show(float time, string path)
		{
			return Ev(time, "Activate", 0, path);
		}

		public static AnimationEvent Hide(float time, string path)
		{
			return Ev(time, "Deactivate", 0, path);
		}

		/// <summary>An Animation whose clips switch parts of root on and off.</summary>
		public static Animation Activating(GameObject go, Transform root, params AnimationClip[] clips)
		{
			go.AddComponent<ActivationTrack>().m_Root = root;
			return Animation(go, clips);
		}

		#region Characters
		static AnimationClip[] s_Character;

		/// <summary>Every clip a character plays (shared by all instances of the animation template).</summary>
		public static AnimationClip[] Character()
		{
			if (s_Character != null)
			{
				return s_Character;
			}
			var clips = new List<AnimationClip>
			{
				Clip("bball_player_idle", 2.0f, true),
				Clip("bball_player_idle_fidget", 2.0f, false),
				Clip("bball_player_idle_fidget_2", 2.5f, false),
				Clip("bball_player_idle_to_run", 0.4f, false, Ev(0.3f, "FootStepLeft")),
				Clip("bball_player_run_backwards", 0.8f, true, Ev(0.2f, "FootStepLeft"), Ev(0.6f, "FootStepRight")),
				Clip("bball_player_pass_left", 0.5f, false, Ev(0.15f, "PlayPassSFX")),
				Clip("bball_player_pass_right", 0.5f, false, Ev(0.15f, "PlayPassSFX")),
				Clip("bball_player_shoot_idle", 1.5f, true, Ev(0.5f, "PlayBallBounceSFX")),
				Clip("bball_team_idle", 1.5f, true),
				Clip("bball_team_call_for_ball_1", 1.2f, false),
				Clip("bball_team_call_for_ball_2", 1.4f, false),
				Clip("bball_defender_idle", 1.5f, true),
				Clip("bball_defender_run_forward", 0.6f, true, Ev(0.15f, "FootStepLeft"), Ev(0.45f, "FootStepRight")),
				Clip("bball_defender_run_forward_grabball", 0.6f, false, Ev(0.3f, "StealBall")),
				Clip("bball_player_run_dispossessed", 0.8f, false),
				Clip("bball_player_character_select_idle", 2.0f, true),
			};
			// The dribbling runs: footsteps and the ball's bounce each stride.
			foreach (string run in new[] { "bball_player_run", "bball_player_run_2", "bball_player_run_3", "bball_player_run_4", "bball_player_run_5", "bball_player_run_6", "bball_player_run_7" })
			{
				clips.Add(Clip(run, 0.6f, true, Ev(0.15f, "FootStepLeft"), Ev(0.3f, "PlayBallBounceSFX"), Ev(0.45f, "FootStepRight")));
			}
			// Three-pointers: the jump, then the ball leaves the hands.
			foreach (string shot in new[] { "bball_player_shoot", "bball_player_shoot_2", "bball_player_shoot_3", "bball_player_shoot_4", "bball_player_shoot_5" })
			{
				clips.Add(Clip(shot, 1.2f, false, Ev(0.25f, "PlayJumpSFX"), Ev(0.6f, "ReleaseBallFor3Pointer")));
			}
			foreach (string dunk in Dunks)
			{
				clips.Add(Clip(dunk, 1.6f, false, Ev(0.3f, "PlayJumpSFX"), Ev(0.6f, "DunkBallEffect"), Ev(1.0f, "DunkBallRelease")));
			}
			foreach (string dunk in AltDunks)
			{
				clips.Add(Clip(dunk, 1.8f, false, Ev(0.4f, "PlayJumpSFX"), Ev(0.8f, "DunkBallEffect"), Ev(1.2f, "DunkBallRelease")));
			}
			foreach (string block in Blocks)
			{
				clips.Add(Clip(block, 1.4f, false, Ev(0.3f, "PlayJumpSFX")));
			}
			foreach (string block in AltBlocks)
			{
				clips.Add(Clip(block, 1.6f, false, Ev(0.4f, "PlayJumpSFX")));
			}
			foreach (string clip in new[] { "bball_player_celebrate_1", "bball_player_celebrate_2", "bball_player_celebrate_3", "bball_team_celebrate_1", "bball_team_celebrate_2" })
			{
				clips.Add(Clip(clip, 1.5f, false, Ev(0.4f, "PlayJumpSFX")));
			}
			foreach (string clip in new[] { "bball_player_missed_1", "bball_player_missed_2", "bball_player_missed_3" })
			{
				clips.Add(Clip(clip, 1.5f, false));
			}
			return s_Character = clips.ToArray();
		}

		/// <summary>The hoop's clips: the net after a three-pointer and after each finishing move (cTriggerSFX plays the rim).</summary>
		public static AnimationClip[] Hoop()
		{
			var clips = new List<AnimationClip> { Clip("bball_hoop_three_Pointer", 1.0f, false, Ev(0.1f, "TriggerSoundFX", 0)) };
			for (int i = 0; i < Dunks.Length; i++)
			{
				clips.Add(Clip("bball_hoop_dunk_" + (i + 1), 1.6f, false, Ev(1.0f, "TriggerSoundFX", 0), Ev(1.1f, "TriggerSoundFX", 1)));
				clips.Add(Clip("bball_hoop_alley_oop_" + (i + 1), 1.8f, false, Ev(1.2f, "TriggerSoundFX", 0), Ev(1.3f, "TriggerSoundFX", 1)));
			}
			return clips.ToArray();
		}

		/// <summary>The shooting camera: the intro from either side and one move per finishing move and side.</summary>
		public static AnimationClip[] ShootingCamera()
		{
			var clips = new List<AnimationClip> { Clip("Camera_Anim_Intro_Left", 0.8f, false), Clip("Camera_Anim_Intro_Right", 0.8f, false) };
			for (int i = 0; i < Dunks.Length; i++)
			{
				foreach (string side in new[] { "Left", "Right" })
				{
					clips.Add(Clip("Camera_Anim_Dunk_" + (i + 1) + "_" + side, 1.6f, false));
					clips.Add(Clip("Camera_Anim_Alley_Oop_" + (i + 1) + "_" + side, 1.8f, false));
				}
			}
			return clips.ToArray();
		}
		#endregion

		#region Animator controllers
		/// <summary>
		/// A page: TransitionIn plays then rests in On (cPageStaticOn makes its buttons usable);
		/// TransitionOut plays then Off (cPageStaticOff hides it). onCovered are extra behaviours of
		/// the On state (entered once the page covers the screen); onTransitionIn are events of the
		/// transition in (e.g. hiding what a message state left shown).
		/// </summary>
		public static Animator Page(GameObject page, AnimationEvent[] onTransitionIn, params StateMachineBehaviour[] onCovered)
		{
			Animator animator = page.AddComponent<Animator>();
			animator.AddState("Hidden", 0f);
			AnimatorState transitionIn = animator.AddState("TransitionIn", PageTransition, "On");
			foreach (AnimationEvent e in onTransitionIn)
			{
				transitionIn.AddEvent(e);
			}
			var on = new List<StateMachineBehaviour> { new cPageStaticOn() };
			on.AddRange(onCovered);
			animator.AddState("On", 0f, null, on.ToArray());
			animator.AddState("TransitionOut", PageTransition, "Off");
			animator.AddState("Off", 0f, null, new cPageStaticOff());
			animator.AddTrigger("TransitionIn", "TransitionIn");
			animator.AddTrigger("TransitionOut", "TransitionOut");
			return animator;
		}

		/// <summary>The in-game page's messages: each trigger shows its message for a while, then the page rests again.</summary>
		public static void GameTextMessages(Animator animator, string contentPath, params string[] messages)
		{
			foreach (string message in messages)
			{
				animator.AddState(message, 1.5f, "On").AddEvent(Show(0f, contentPath + "/" + message)).AddEvent(Hide(1.4f, contentPath + "/" + message));
				animator.AddTrigger(message, message);
			}
		}

		/// <summary>The locker game: Shuffle ends by telling the manager (cShuffleEndedAnimTrigger); LockerLost shakes the doors.</summary>
		public static Animator Lockers(GameObject go, float shuffleTime)
		{
			Animator animator = go.AddComponent<Animator>();
			animator.AddState("Idle", 0f);
			animator.AddState("Shuffle", shuffleTime, "Idle").AddEvent(Ev(shuffleTime * 0.95f, "LockerShuffleAnimEnded"));
			animator.AddState("LockerLost", 0.6f, "Idle").AddEvent(Ev(0f, "TriggerSoundFX", 0));
			animator.AddTrigger("Shuffle", "Shuffle");
			animator.AddTrigger("LockerLost", "LockerLost");
			return animator;
		}

		/// <summary>The gift box: OpenBox plays and tells the screen when the box is open (cGiftAnimationTrigger).</summary>
		public static Animator GiftBox(GameObject go)
		{
			Animator animator = go.AddComponent<Animator>();
			animator.AddState("Closed", 0f);
			animator.AddState("OpenBox", 1.2f, "Open").AddEvent(Ev(1.1f, "AnimationComplete"));
			animator.AddState("Open", 0f);
			animator.AddTrigger("OpenBox", "OpenBox");
			return animator;
		}
		#endregion
	}
}
