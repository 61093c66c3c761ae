/*
 * Builds the world side of the scene and the templates it copies from. BuildPrefabs makes three
 * character models under the inactive m_Prefabs holder, each with a Rig child holding named parts,
 * plus the obstacle, animation, shirt and lock templates. Characters then maps every character id
 * in the store's category to one of those models, with kit, skin and hair colours derived from the
 * id's index. BuildWorld puts cameras, field chunks, ball, shooting spots, hoop and referee under
 * m_World. m_ShirtMaterial is shared by the shirt template and every character item, so
 * BuildPrefabs must run before Characters.
 */
using System.Collections.Generic;
using ElneRex.Store;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;

namespace Host
{
	/// <summary>
	/// The world part of the scene: placeholder art (character models with the children the scripts
	/// find by name or tag), the character and court data, the field, cameras, ball, shooting spots,
	/// hoop, referee, particles and the floating numbers.
	/// </summary>
	public partial class MainScene
	{
		/// <summary>
		/// Root of the world objects; it is set by BuildWorld and read by BuildLateManagers to find
		/// the Referee.
		/// </summary>
		Transform m_World;
		Material m_ShirtMaterial;

		/// <summary>
		/// Ids that get the mascot model, which has no numbers, head or hair scripts.
		/// </summary>
		static readonly HashSet<string> s_Mascots = new HashSet<string>
		{
			FatStore.CHARACTER_BULL_ITEM_ID, FatStore.CHARACTER_DOG_ITEM_ID, FatStore.CHARACTER_PELICAN_ITEM_ID, FatStore.CHARACTER_HORNET_ITEM_ID,
			FatStore.CHARACTER_GORILLA_ITEM_ID, FatStore.CHARACTER_COYOTE_ITEM_ID, FatStore.CHARACTER_LION_ITEM_ID, FatStore.CHARACTER_BUCK_ITEM_ID,
			FatStore.CHARACTER_BEAR_ITEM_ID, FatStore.CHARACTER_PANTHER_ITEM_ID,
		};

		/// <summary>
		/// Ids that get the woman model with its own hair styles; any id in neither set gets the
		/// plain player model.
		/// </summary>
		static readonly HashSet<string> s_Women = new HashSet<string>
		{
			FatStore.CHARACTER_BLUEDRESS_ITEM_ID, FatStore.CHARACTER_BGIRL1_ITEM_ID, FatStore.CHARACTER_BGIRL2_ITEM_ID, FatStore.CHARACTER_BORROWER_ITEM_ID,
			FatStore.CHARACTER_HATWOMAN_ITEM_ID, FatStore.CHARACTER_MILKMAID_ITEM_ID, FatStore.CHARACTER_PRINCESS_ITEM_ID, FatStore.CHARACTER_SPACEWOMAN_ITEM_ID,
			FatStore.CHARACTER_SPORTY_ITEM_ID, FatStore.CHARACTER_STEAMLADY_ITEM_ID, FatStore.CHARACTER_VAMP_ITEM_ID, FatStore.CHARACTER_CGAGIRL_ITEM_ID,
			FatStore.CHARACTER_MISSPOLKER_ITEM_ID, FatStore.CHARACTER_MRSLILLY_ITEM_ID,
		};

		/// <summary>
		/// Five run types, picked by character index modulo 5. The list skips RUN_5, so index 4
		/// gets RUN_6 and index 5 wraps back to RUN_1.
		/// </summary>
		static readonly cCharacterManager.eCharacterRunType[] s_RunTypes =
		{
			cCharacterManager.eCharacterRunType.RUN_1, cCharacterManager.eCharacterRunType.RUN_2, cCharacterManager.eCharacterRunType.RUN_3,
			cCharacterManager.eCharacterRunType.RUN_4, cCharacterManager.eCharacterRunType.RUN_6,
		};

		#region Prefabs
		void BuildPrefabs()
		{
			m_ShirtMaterial = Kit.Material("Shirt", "Character/Shirt");

			Model("Model_Player", false, false);
			Model("Model_PlayerWoman", false, true);
			Model("Model_Mascot", true, false);

			// The obstacle: a root the pool moves, with the script on a child (its parent is the root).
			GameObject standard = Kit.Obj("StandardTemplate", m_Prefabs);
			Kit.Obj<cObstacle>("Obstacle", standard.transform);

			// The animation rig put under each model: its clips' events go to cCharacterAnimationEvents.
			GameObject animation = Kit.Obj("AnimationTemplate", m_Prefabs);
			// Clips.Character caches its array, so every copy of this template refers to the same
			// clip objects.
			Animation anim = Clips.Animation(animation, Clips.Character());
			animation.AddComponent<cCharacterAnimationEvents>().m_Animations = anim;

			// The locker's prize: a shirt in the team's colours, with a sparkle.
			GameObject shirt = Kit.Obj("LockerShirt", m_Prefabs);
			// Shadow casting is off on the shirt, as it is on each model's jersey.
			Kit.Renderer(shirt, m_ShirtMaterial).shadowCastingMode = ShadowCastingMode.Off;
			shirt.AddComponent<cLockerItemColours>();
			Kit.Particles("Sparkle", shirt.transform, 1f);

			// A bare object with no components.
			Kit.Obj("LockIcon", m_Prefabs);
		}

		/// <summary>
		/// A blank character model: the scripts on its root, and one child (the rig, which the
		/// animation template takes over) holding the parts found by name or tag.
		/// </summary>
		void Model(string name, bool mascot, bool woman)
		{
			// Every part is a child of Rig rather than of the model root, so the parts travel with
			// the rig.
			GameObject model = Kit.Obj(name, m_Prefabs);
			Transform rig = Kit.Obj("Rig", model.transform).transform;

			// Each model gets a new skin material, which all of its renderers share: body, jersey,
			// shorts, shoes, heads, hair and mascot head.
			Material skin = Kit.Material("Skin", "Character/Body");
			Kit.Renderer(Kit.Obj("Body", rig), skin);
			Kit.Renderer(Kit.Obj("Jersey", rig), skin).shadowCastingMode = ShadowCastingMode.Off;
			Kit.Renderer(Kit.Obj("Shorts", rig), skin);
			Kit.Renderer(Kit.Obj("Shoes", rig), skin);

			// Offsets are local to the rig: 0.45 right, 1.0 up and 0.35 forward by the engine's
			// axes.
			Kit.At("MARKER_BALL", rig, 0.45f, 1.0f, 0.35f, "MARKER_BALL");
			// The collider exists but starts disabled.
			Kit.Obj("Collider", rig).AddComponent<BoxCollider>().enabled = false;
			Kit.At("foot_left", rig, -0.15f, 0.05f, 0f);
			Kit.At("foot_right", rig, 0.15f, 0.05f, 0f);
			// Held in a local because the numbers script below uses the same object as both its
			// marker and its template.
			Transform back = Kit.At("BackNumberMarker", rig, 0f, 1.4f, -0.2f).transform;

			cCharacterColours colours = model.AddComponent<cCharacterColours>();
			colours.m_bIsMascot = mascot;
			// Mascots stop here with just a mascot head; they get no numbers, head or hair
			// scripts.
			if (mascot)
			{
				Kit.Renderer(Kit.Obj("MascotHead", rig), skin);
				return;
			}

			cCharacterNumbers numbers = model.AddComponent<cCharacterNumbers>();
			numbers.m_BackNumberMarker = back;
			numbers.m_PlayerNumberTemplate = back.gameObject;

			// Six head objects, each created inactive. Characters gives non-mascot items the head
			// type (i % 6), that is, enum values 0 to 5.
			cRandomiseHead heads = model.AddComponent<cRandomiseHead>();
			string[] headNames = { "Head_A", "Head_B", "Head_D", "Head_F", "Head_G", "Head_J" };
			heads.m_Heads = new GameObject[headNames.Length];
			for (int i = 0; i < headNames.Length; i++)
			{
				heads.m_Heads[i] = Kit.Obj(headNames[i], rig, false);
				Kit.Renderer(heads.m_Heads[i], skin);
			}

			cRandomiseHairStyle hair = model.AddComponent<cRandomiseHairStyle>();
			// Three hair styles either way; the woman flag picks which three.
			string[] hairNames = woman ? new[] { "Hair_Long", "Hair_Bun", "Hair_Pony" } : new[] { "Hair_Short", "Hair_Flat", "Hair_None" };
			hair.m_HairStyles = new GameObject[hairNames.Length];
			for (int i = 0; i < hairNames.Length; i++)
			{
				hair.m_HairStyles[i] = Kit.Obj(hairNames[i], rig, false);
				Kit.Renderer(hair.m_HairStyles[i], skin);
			}
		}
		#endregion

		#region Characters and courts
		/// <summary>One cCharacterItem per character good of the store's characters category, in its order (the first is the free default).</summary>
		cCharacterManager.cCharacterItem[] Characters()
		{
			// The items refer to these template models directly, not to copies.
			GameObject player = Kit.Find(m_Prefabs, "Model_Player").gameObject;
			GameObject woman = Kit.Find(m_Prefabs, "Model_PlayerWoman").gameObject;
			GameObject mascot = Kit.Find(m_Prefabs, "Model_Mascot").gameObject;
			GameObject shirt = Kit.Find(m_Prefabs, "LockerShirt").gameObject;

			// The array's length and order follow the category's id list; an empty list gives an
			// empty array.
			List<string> ids = FatStore.CHARACTERS_CATEGORY.GoodItemIds;
			var items = new cCharacterManager.cCharacterItem[ids.Count];
			for (int i = 0; i < ids.Count; i++)
			{
				string id = ids[i];
				// A mascot id picks the mascot model and HEAD_NONE. The hue below grows by 0.61803
				// per index: index 1 gives 0.618 and index 2 gives 1.236, and values above 1 are
				// passed to Kit.Hsv as they are.
				bool isMascot = s_Mascots.Contains(id);
				// Kits spread round the colour wheel, each with a darker trim.
				float hue = i * 0.61803f;
				// JerseyAlt adds 0.5 to the hue. Shoes alternate white and black by even or odd
				// index. Skin cycles every five characters (i % 5 = 2 gives saturation 0.55 and
				// value 0.76), and hair value cycles every four, from 0.1 up to 0.55.
				items[i] = new cCharacterManager.cCharacterItem
				{
					m_SoomlaID = id,
					m_CharacterPrefab = isMascot ? mascot : s_Women.Contains(id) ? woman : player,
					m_HelmentPrefab = shirt,
					m_ShirtMaterial = m_ShirtMaterial,
					m_TeamColours = new cTeamColours
					{
						JerseyMain = Kit.Hsv(hue, 0.75f, 0.9f),
						JerseyAlt = Kit.Hsv(hue + 0.5f, 0.6f, 0.95f),
						Shorts = Kit.Hsv(hue, 0.8f, 0.55f),
						Shoe = i % 2 == 0 ? Color.white : Color.black,
						Number = Color.white,
					},
					m_SkinColour = Kit.Hsv(0.07f, 0.35f + 0.1f * (i % 5), 1f - 0.12f * (i % 5)),
					m_HairColour = Kit.Hsv(0.08f, 0.6f, 0.1f + 0.15f * (i % 4)),
					m_HeadType = isMascot ? cRandomiseHead.eHeads.HEAD_NONE : (cRandomiseHead.eHeads)(i % 6),
					m_RunType = s_RunTypes[i % s_RunTypes.Length],
				};
			}
			return items;
		}

		void BuildPitchManager()
		{
			// Both court shaders are looked up by name; Shader.Find returns null for a name it
			// cannot find.
			cPitchManager pitches = m_PitchManager = Kit.Obj<cPitchManager>("PitchManager");
			pitches.m_CourtShader = Shader.Find("Court/Reflective");
			pitches.m_FallBackCourtShader = Shader.Find("Court/Simple");
			// Five courts, each with its own preview object under the prefab holder and its own
			// floor and line materials named after the court id.
			string[] courts = { FatStore.COURT_HARDWOOD_ITEM_ID, FatStore.COURT_CONCRETE_ITEM_ID, FatStore.COURT_GREEN_ASPHALT_ITEM_ID, FatStore.COURT_BLUE_ASPHALT_ITEM_ID, FatStore.COURT_ICE_ITEM_ID };
			pitches.m_Pitches = new cPitchManager.cPitch[courts.Length];
			for (int i = 0; i < courts.Length; i++)
			{
				pitches.m_Pitches[i] = new cPitchManager.cPitch
				{
					m_SoomlaID = courts[i],
					m_PitchSelectPrefab = Kit.Obj("CourtPreview_" + courts[i], m_Prefabs),
					m_RunningMaterial = Kit.Material(courts[i] + "_Floor", "Court/Reflective"),
					m_LineWhite = Kit.Material(courts[i] + "_LineWhite"),
					m_LineRed = Kit.Material(courts[i] + "_LineRed"),
					m_LineBlue = Kit.Material(courts[i] + "_LineBlue"),
				};
			}
		}
		#endregion

		#region Effects and numbers
		void BuildParticles()
		{
			cParticlesManager particles = Kit.Obj<cParticlesManager>("ParticlesManager");
			// One template per listed ePFX value. Confetti and Footstep are one-shot, while the
			// two fire effects loop.
			particles.m_Templates = new[]
			{
				Particle(particles.transform, "Confetti", cParticle.ePFX.TOUCHDOWN_CONFETTI, true, 2f),
				Particle(particles.transform, "Footstep", cParticle.ePFX.FOOTSTEP, true, 0.5f),
				Particle(particles.transform, "OnFire", cParticle.ePFX.ON_FIRE, false, 1f),
				Particle(particles.transform, "OnFireStationary", cParticle.ePFX.ON_FIRE_STATIONARY, false, 1f),
			};
			// Five footstep materials, Footstep_0 to Footstep_4, as many as there are courts in
			// BuildPitchManager.
			particles.m_CourtFootstepMaterials = new Material[5];
			for (int i = 0; i < particles.m_CourtFootstepMaterials.Length; i++)
			{
				particles.m_CourtFootstepMaterials[i] = Kit.Material("Footstep_" + i, "Particles/Dust");
			}
		}

		static cParticle Particle(Transform parent, string name, cParticle.ePFX type, bool once, float duration)
		{
			ParticleSystem ps = Kit.Particles(name, parent, duration);
			// The once flag both turns looping off and sets m_bDisableAfterPlay, so the two
			// settings never disagree.
			ps.loop = !once;
			Kit.Renderer(ps.gameObject, Kit.Material(name, "Particles/Additive"));
			cParticle particle = ps.gameObject.AddComponent<cParticle>();
			particle.m_Type = type;
			particle.m_ParticleSystem = ps;
			particle.m_bDisableAfterPlay = once;
			return particle;
		}

		void BuildNumbers()
		{
			// The back numbers the players wear, handed out and taken back by the numbers manager.
			GameObject backNumbers = Kit.Obj("ObstacleNumbers");
			Material numberMaterial = Kit.Material("Numbers", "Character/Number");
			backNumbers.AddComponent<cObstacleNumbersManager>();
			// Thirty objects, Number_1 to Number_30, each tagged MARKER_NUMBER.
			for (int i = 0; i < 30; i++)
			{
				GameObject number = Kit.Obj("Number_" + (i + 1), backNumbers.transform);
				number.tag = "MARKER_NUMBER";
				Kit.Renderer(number, numberMaterial);
			}

			// The steps left, floating over the teammates waiting for the ball, and the defender tutorial's arrow.
			cAbovePlayerNumberManager above = Kit.Obj<cAbovePlayerNumberManager>("AbovePlayerNumbers");
			// Eight floating texts, StepsLeft_1 to StepsLeft_8.
			above.m_Numbers = new TextMeshPro[8];
			for (int i = 0; i < above.m_Numbers.Length; i++)
			{
				above.m_Numbers[i] = Kit.Obj<TextMeshPro>("StepsLeft_" + (i + 1), above.transform);
			}
			above.m_TutorialArrow = Kit.Obj("DefenderArrow", above.transform);

			// The multiplier over the hoop after a gold shot, with its sparkle per level.
			cMultiplierManager multiplier = Kit.Obj<cMultiplierManager>("MultiplierManager");
			GameObject holder = Kit.Obj("Multiplier", multiplier.transform);
			multiplier.m_Text = Kit.Obj<TextMeshPro>("MultiplierText", holder.transform);
			// The text starts hidden. MultiplierEnter shows it at 0 s and MultiplierExit hides it
			// at 0.45 s, through the ActivationTrack rooted at the holder, which the path
			// MultiplierText is relative to.
			multiplier.m_Text.gameObject.SetActive(false);
			multiplier.m_TextAnims = Clips.Activating(holder, holder.transform,
				Clips.Clip("MultiplierEnter", 0.5f, false, Clips.Show(0f, "MultiplierText")),
				Clips.Clip("MultiplierExit", 0.5f, false, Clips.Hide(0.45f, "MultiplierText")));
			multiplier.m_GoldLevels = new ParticleSystem[4];
			for (int i = 0; i < multiplier.m_GoldLevels.Length; i++)
			{
				multiplier.m_GoldLevels[i] = Kit.Particles("GoldLevel_" + (i + 1), multiplier.transform, 1.5f, false);
			}
		}
		#endregion

		#region World
		void BuildWorld()
		{
			// Set first because the field, ball, shooting area, footstep sound and referee are all
			// placed under it.
			m_World = Kit.Obj("World").transform;
			BuildCameras();
			BuildField();
			BuildBall();
			BuildShootingArea();

			// The players' footsteps, played by the audio manager through this in-game sound.
			GameObject footsteps = Kit.Obj("FootstepSound", m_World);
			footsteps.AddComponent<AudioSource>();
			cIngameSound sound = footsteps.AddComponent<cIngameSound>();
			sound.m_bAutoPlay = false;
			// Two clips, right foot first and left second.
			sound.m_AvailableSounds = new[] { new AudioClip("footstep_right", 0.2f), new AudioClip("footstep_left", 0.2f) };

			// Placed at (3, 0, 2) under the world; BuildLateManagers finds it by the name Referee.
			GameObject referee = Kit.At("Referee", m_World, 3f, 0f, 2f);
			// Holds a 0.1 s reset clip and a 1 s arm raise; neither plays on its own.
			Clips.Animation(referee, Clips.Clip("hockey_player_reset", 0.1f, false), Clips.Clip("referee_arm_raise", 1.0f, false));
			referee.AddComponent<cReferee>();
		}

		void BuildCameras()
		{
			cCameraManager cameras = Kit.Obj<cCameraManager>("CameraManager");
			// During a run the camera is 10 up and 5 back, shifted 2.25 sideways, and pitched 40
			// degrees down. The failed size of 4 is smaller than the normal 6, so the view zooms
			// in.
			cameras.m_CameraPositionDuringRun = new Vector3(2.25f, 10f, -5f);
			cameras.m_CameraRotationDuringRun = new Vector3(40f, -8.1f, 0f);
			cameras.m_CameraPositionDuringMenu = new Vector3(0f, 0f, 0f);
			cameras.m_NormalSize = 6f;
			cameras.m_FailedSize = 4f;

			// Both cameras are children of the manager with orthographic size 6, equal to
			// m_NormalSize. The run camera alone gets the shake script, and the shooting camera
			// alone gets the shooting clips.
			cameras.m_RunCamera = Kit.Obj<Camera>("RunCamera", cameras.transform);
			cameras.m_RunCamera.orthographicSize = 6f;
			cameras.m_RunCamera.gameObject.AddComponent<cCameraShake>();

			cameras.m_ShootingCamera = Kit.Obj<Camera>("ShootingCamera", cameras.transform);
			cameras.m_ShootingCamera.orthographicSize = 6f;
			cameras.m_ShootingAnimations = Clips.Animation(cameras.m_ShootingCamera.gameObject, Clips.ShootingCamera());
		}

		void BuildField()
		{
			cFieldManager field = Kit.Obj<cFieldManager>("Field");
			// Kit.Obj made it as a root; passing false keeps its local position when it moves
			// under the world.
			field.transform.SetParent(m_World, false);
			field.m_StartChunk = Chunk(field.transform, "StartChunk", cFieldManager.eChunkType.CHUNK_START);
			field.m_MiddleChunk = Chunk(field.transform, "MiddleChunk", cFieldManager.eChunkType.CHUNK_MIDDLE);
			// Four repeatable chunks, alongside the single start, middle and shooting chunks;
			// Chunk gives every one of them a size of 15.
			field.m_RepeatableChunks = new[]
			{
				Chunk(field.transform, "Chunk_1", cFieldManager.eChunkType.CHUNK_REPEATABLE),
				Chunk(field.transform, "Chunk_2", cFieldManager.eChunkType.CHUNK_REPEATABLE),
				Chunk(field.transform, "Chunk_3", cFieldManager.eChunkType.CHUNK_REPEATABLE),
				Chunk(field.transform, "Chunk_4", cFieldManager.eChunkType.CHUNK_REPEATABLE),
			};
			field.m_ShootingChunk = Chunk(field.transform, "ShootingChunk", cFieldManager.eChunkType.CHUNK_SHOOTING);
			field.m_ReflectionPlane = Kit.Obj("ReflectionPlane", field.transform);
			field.m_ReflectionPlane.AddComponent<PlanarRealtimeReflection>();

			GameObject crowd = Kit.At("Crowd", field.transform, 0f, 0f, 22f);
			field.m_ShootingCrowd = Clips.Animation(crowd, Clips.Clip("crowd_idle", 2f, true));
			// Unlike other Clips.Animation objects, the crowd has a default clip and plays it
			// automatically.
			field.m_ShootingCrowd.clip = field.m_ShootingCrowd.GetClip("crowd_idle");
			field.m_ShootingCrowd.playAutomatically = true;
			// One renderer carries two crowd materials, one for each team colour.
			Kit.Renderer(crowd, Kit.Material("TeamColour1", "Crowd"), Kit.Material("TeamColour2", "Crowd"));
			crowd.AddComponent<cCrowdTeamColour>();
			crowd.AddComponent<cDisableOnQuality>().m_bDisableShadowsOnLowEnd = true;
		}

		static cFieldChunk Chunk(Transform parent, string name, cFieldManager.eChunkType type)
		{
			cFieldChunk chunk = Kit.Obj<cFieldChunk>(name, parent);
			chunk.m_Type = type;
			chunk.m_ChunkSize = 15f;
			// One placeholder material per chunk is shared by the floor and all three line
			// objects, and each object is listed in the array for its own surface.
			Material placeholder = Kit.Material(name + "_Surface");
			GameObject floor = Kit.Obj("Floor", chunk.transform);
			Kit.Renderer(floor, placeholder);
			GameObject white = Kit.Obj("LinesWhite", chunk.transform);
			Kit.Renderer(white, placeholder);
			GameObject red = Kit.Obj("LinesRed", chunk.transform);
			Kit.Renderer(red, placeholder);
			GameObject blue = Kit.Obj("LinesBlue", chunk.transform);
			Kit.Renderer(blue, placeholder);
			chunk.m_ObjectsToChangePitchOn = new[] { floor };
			chunk.m_ObjectsToChangeWhiteLineOn = new[] { white };
			chunk.m_ObjectsToChangeRedLineOn = new[] { red };
			chunk.m_ObjectsToChangeBlueLineOn = new[] { blue };
			return chunk;
		}

		void BuildBall()
		{
			GameObject ball = Kit.Obj("Ball", m_World);
			Rigidbody body = ball.AddComponent<Rigidbody>();
			// Gravity is off on the ball's rigidbody.
			body.useGravity = false;
			ball.AddComponent<SphereCollider>();
			TrailRenderer trail = ball.AddComponent<TrailRenderer>();
			cBallManager manager = ball.AddComponent<cBallManager>();
			manager.m_RigidBody = body;
			manager.m_Trail = trail;
			manager.m_GoldShotBallEffect = Kit.Particles("GoldShotEffect", ball.transform, 1.5f, false);
			manager.m_GreenShotBallEffects = new[] { Kit.Particles("GreenBallEffect_1", ball.transform, 1f, false), Kit.Particles("GreenBallEffect_2", ball.transform, 1f, false) };
			manager.m_GreenShotScoreEffects = new[] { Kit.Particles("GreenScoreEffect_1", ball.transform, 1.5f, false), Kit.Particles("GreenScoreEffect_2", ball.transform, 1.5f, false) };
		}

		void BuildShootingArea()
		{
			Transform area = Kit.Obj("ShootingArea", m_World).transform;
			// The shooting manager is a root object, not a child of the area; it is kept in
			// m_ShootingManager for the other build steps.
			m_ShootingManager = Kit.Obj<cShootingManager>("ShootingManager");

			cShootingPlayerPosition player = Kit.Obj<cShootingPlayerPosition>("PlayerPositions", area);
			// The shooter stands at x -4 or 4, at z 6.
			player.m_LeftPos = Kit.At("Left", player.transform, -4f, 0f, 6f).transform;
			player.m_RightPos = Kit.At("Right", player.transform, 4f, 0f, 6f).transform;
			m_ShootingManager.m_PlayerShootingPositions = player;

			// Team spot i and enemy spot i go together (the order of eForceSpawnPos).
			string[] spots = { "A_Left", "A_Right", "B", "C", "D", "E" };
			// The team spots mirror in x: the A spots are at z 10, B and C at z 12, and D and E at
			// z 13.5.
			float[] xs = { -5f, 5f, -2.5f, 2.5f, -6f, 6f };
			float[] zs = { 10f, 10f, 12f, 12f, 13.5f, 13.5f };
			GameObject team = Kit.Obj("TeamPositions", area);
			GameObject enemy = Kit.Obj("EnemyPositions", area);
			for (int i = 0; i < spots.Length; i++)
			{
				// Even indices (A_Left, B, D) are available from LEFT, odd ones from RIGHT.
				var from = i % 2 == 0 ? cShootingPosition.eAvailableFrom.LEFT : cShootingPosition.eAvailableFrom.RIGHT;
				// i % 3 picks the move: A_Left 0, A_Right 1, B 2, C 0, D 1, E 2. Move 0 gives
				// bball_team_dunk_1, bball_hoop_dunk_1 and Camera_Anim_Dunk_1_Left or _Right, the
				// same names Clips builds.
				int move = i % Clips.Dunks.Length;
				cShootingPosition t = Kit.At("Team_" + spots[i], team.transform, xs[i], 0f, zs[i]).AddComponent<cShootingPosition>();
				t.m_AvailableFrom = from;
				t.m_Anim = Clips.Dunks[move];
				t.m_AltAnim = Clips.AltDunks[move];
				t.m_HoopAnim = "bball_hoop_dunk_" + (move + 1);
				t.m_HoopAltAnim = "bball_hoop_alley_oop_" + (move + 1);
				t.m_AnimLeftCam = "Camera_Anim_Dunk_" + (move + 1) + "_Left";
				t.m_AnimRightCam = "Camera_Anim_Dunk_" + (move + 1) + "_Right";
				t.m_AltAnimLeftCam = "Camera_Anim_Alley_Oop_" + (move + 1) + "_Left";
				t.m_AltAnimRightCam = "Camera_Anim_Alley_Oop_" + (move + 1) + "_Right";

				// The enemy spot sits at 0.8 of the team x and 1 unit further in z, so B's enemy
				// is at (-2.0, 0, 13). It gets the block clips of the same move and no hoop or
				// camera names.
				cShootingPosition e = Kit.At("Enemy_" + spots[i], enemy.transform, xs[i] * 0.8f, 0f, zs[i] + 1f).AddComponent<cShootingPosition>();
				e.m_IsEnemy = true;
				e.m_AvailableFrom = from;
				e.m_Anim = Clips.Blocks[move];
				e.m_AltAnim = Clips.AltBlocks[move];
			}
			m_ShootingManager.m_TeamPositions = team;
			m_ShootingManager.m_EnemyPositions = enemy;

			// HoopTarget and Rim share the same offset under the hoop; the backboard sits 0.5
			// higher and 0.6 further in z.
			GameObject hoop = Kit.At("Hoop", area, 0f, 3f, 15f);
			m_ShootingManager.m_HoopAnimation = Clips.Animation(hoop, Clips.Hoop());
			// Index 0 is BALL_BOUNCE and index 1 is CROWD_CHEER, matching the intParameter values
			// 0 and 1 of the TriggerSoundFX events in Clips.Hoop.
			hoop.AddComponent<cTriggerSFX>().m_SFXList = new[] { cAudioManager.eSound.BALL_BOUNCE, cAudioManager.eSound.CROWD_CHEER };
			m_ShootingManager.m_HoopPosition = Kit.At("HoopTarget", hoop.transform, 0f, 3f, 14.6f).transform;
			m_ShootingManager.m_HoopCollision = Kit.At("Rim", hoop.transform, 0f, 3f, 14.6f).AddComponent<SphereCollider>();
			m_ShootingManager.m_BackboardCollision = Kit.At("Backboard", hoop.transform, 0f, 3.5f, 15.2f).AddComponent<BoxCollider>();

			cMissedShotPositions missed = Kit.Obj<cMissedShotPositions>("MissedShots", area);
			// Three miss sizes per side, offset by 0.6, 1.2 and 2.2 in x, negative on the left.
			missed.m_SmallMissLeft = Misses(missed.transform, "SmallLeft", -0.6f);
			missed.m_MediumMissLeft = Misses(missed.transform, "MediumLeft", -1.2f);
			missed.m_BigMissLeft = Misses(missed.transform, "BigLeft", -2.2f);
			missed.m_SmallMissRight = Misses(missed.transform, "SmallRight", 0.6f);
			missed.m_MediumMissRight = Misses(missed.transform, "MediumRight", 1.2f);
			missed.m_BigMissRight = Misses(missed.transform, "BigRight", 2.2f);
			m_ShootingManager.m_MissedShotPositions = missed;
		}

		static Transform[] Misses(Transform parent, string name, float x)
		{
			// Two points per miss: x at height 3.2 and z 14.4, then x times 1.2 at height 2.8 and
			// z 14.8. For MediumLeft that gives -1.2 and then -1.44.
			return new[] { Kit.At(name + "_1", parent, x, 3.2f, 14.4f).transform, Kit.At(name + "_2", parent, x * 1.2f, 2.8f, 14.8f).transform };
		}
		#endregion
	}
}
