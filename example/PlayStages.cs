using UnityEngine;
using static SceneTools;

// The 3D stages of the scene: the wardrobe with its character and closet, the celebration runway and
// the premium (Main Event) stage with their models, cameras and particles, and the tween wiring the
// scene holds so that each runway show runs to its result popup on its own.
public static class PlayStages
{
	static RuntimeAnimatorController[] idleControllers;

	public static void Build(GameManager gm)
	{
		idleControllers = new RuntimeAnimatorController[4];
		for (int i = 0; i < 4; i++)
		{
			idleControllers[i] = new RuntimeAnimatorController("Character" + (i + 1) + "Idle");
		}
		BuildWardrobe(gm);
		BuildCelebration(gm);
		BuildPremium(gm);
	}

	// The wardrobe: a closet whose texture follows the stage type, and the character being dressed.
	static void BuildWardrobe(GameManager gm)
	{
		gm.wardrobeStage = Obj("WardrobeStage", null, false);
		gm.closetMaterial = new Material("Closet");
		gm.closetMaterial.mainTexture = new Texture("Wardrobe/Closet");
		gm.premiumClosetMaterial = new Material("PremiumCloset");
		gm.premiumClosetMaterial.mainTexture = new Texture("Wardrobe/PremiumCloset");
		gm.wardrobeRenderer = Add<MeshRenderer>("Closet", gm.wardrobeStage);
		gm.wardrobeRenderer.sharedMaterial = gm.closetMaterial;

		DressupController character = Character<DressupController>("WardrobeCharacter", gm.wardrobeStage, idleControllers);
		character.tag = "WardrobeCharacter";
	}

	// The runway: ramp and backdrop (textured per stage), a camera that closes in at the end, the
	// sparkles and the model walking it.
	static void BuildCelebration(GameManager gm)
	{
		gm.celebrationStage = Obj("CelebrationStage", null, false);
		gm.rampObject = Obj("Ramp", gm.celebrationStage);
		gm.rampObject.AddComponent<MeshRenderer>().sharedMaterial = new Material("Ramp");
		gm.rampBackgroundObject = Obj("RampBackground", gm.celebrationStage);
		gm.rampBackgroundObject.AddComponent<MeshRenderer>().sharedMaterial = new Material("RampBackground");
		gm.cameraFlashObject = Obj("CameraFlash", gm.celebrationStage, false);
		gm.cameraFlashObject.AddComponent<ParticleEmitter>();

		CelebrationDressupController character = CelebrationCharacter("CelebrationCharacter", gm.celebrationStage);
		gm.celebrationSceneCharacter = character;

		// The last camera move ends the show with the result popup.
		character.cameraTweenPosition.onFinished.Add(new EventDelegate(gm, "PushTaskCompleteWindow"));
		character.cameraFOVTween.from = 60f;
		character.cameraFOVTween.to = 40f;
		character.cameraFOVTween.duration = 4f;
	}

	// The Main Event: its backdrop, seven cameras taking turns, petals and bubbles, and the model.
	static void BuildPremium(GameManager gm)
	{
		gm.premiumStage = Obj("PremiumCelebrationStage", null, false);
		gm.MainEvent = Obj("MainEvent", gm.premiumStage);
		Material backdrop = new Material("MainEventBackdrop");
		backdrop.mainTexture = new Texture("CelebrationScene/Main Event/bg");
		gm.MainEvent.AddComponent<MeshRenderer>().sharedMaterial = backdrop;

		CelebrationDressupController character = CelebrationCharacter("PremiumCelebrationCharacter", gm.premiumStage);
		gm.premiumCelebrationSceneCharacter = character;

		// Camera 1 hands over to 2, 2 to 3 (3 goes on to 4 by itself); camera 4's last move, after
		// cameras 5-7 or a skip, ends the show with the result popup.
		character.camera1.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(character, "ShowCamera2"));
		character.camera2.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(character, "ShowCamera3"));
		character.camera4.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(gm, "PushPremiumTaskCompleteWindow"));
	}

	// A dressable model: an Animator and every mesh the dress-up code switches, two per mesh array.
	public static T Character<T>(string name, GameObject parent, RuntimeAnimatorController[] idleControllers) where T : DressupController
	{
		GameObject go = Obj(name, parent);
		Animator animator = go.AddComponent<Animator>();
		animator.runtimeAnimatorController = idleControllers[0];
		T c = go.AddComponent<T>();
		c.deafultIdleAnimationController = idleControllers;

		c.gownMesh = Meshes<SkinnedMeshRenderer>("GownMesh", go);
		c.shirtMesh = Meshes<SkinnedMeshRenderer>("ShirtMesh", go);
		c.swimsuitMesh = Mesh<SkinnedMeshRenderer>("SwimsuitMesh", go);
		c.skirtMesh = Meshes<SkinnedMeshRenderer>("SkirtMesh", go);
		c.pantsMesh = Mesh<SkinnedMeshRenderer>("PantsMesh", go);
		c.hairsMesh = Meshes<SkinnedMeshRenderer>("HairsMesh", go);
		c.shoesMesh = Meshes<SkinnedMeshRenderer>("ShoesMesh", go);
		c.bagMesh = Meshes<MeshRenderer>("BagMesh", go);
		c.glovesMesh = Mesh<SkinnedMeshRenderer>("GlovesMesh", go);
		c.hatMesh = Meshes<MeshRenderer>("HatMesh", go);
		c.gogglesMesh = Mesh<MeshRenderer>("GogglesMesh", go);
		c.crownMesh = Mesh<MeshRenderer>("CrownMesh", go);
		c.jewelleryMesh = Meshes<SkinnedMeshRenderer>("JewelleryMesh", go);
		c.eyeBallMesh = Mesh<MeshRenderer>("EyeBallMesh", go);
		c.eyeBallMesh.gameObject.SetActive(true);

		// The body: eyelashes, skin, lips and eyelids, in the order ChangeSkinTone sets them.
		c.skinMesh = Add<SkinnedMeshRenderer>("SkinMesh", go);
		c.skinMesh.sharedMaterials = new Material[]
		{
			new Material("skin_01_eyelashes"), new Material("skin_01"), new Material("skin_01_lips"), new Material("skin_01_eyelids")
		};
		return c;
	}

	static T Mesh<T>(string name, GameObject parent) where T : Renderer
	{
		T mesh = Add<T>(name, parent, false);
		mesh.sharedMaterial = new Material(name);
		return mesh;
	}

	static T[] Meshes<T>(string name, GameObject parent) where T : Renderer
	{
		return new T[] { Mesh<T>(name + "0", parent), Mesh<T>(name + "1", parent) };
	}

	// A runway model: five walk tweens on the model (walk in, come to the front, back to the
	// centre, to the ramp's end, to the corner), the cameras and particles, and the chain from one
	// walk to the next. Each tween is kept disabled until the show plays it.
	static CelebrationDressupController CelebrationCharacter(string name, GameObject stage)
	{
		CelebrationDressupController c = Character<CelebrationDressupController>(name, stage, idleControllers);
		GameObject go = c.gameObject;
		c.catWalkAnimation = new RuntimeAnimatorController("CatWalk");

		Walk(go, new Vector3(0f, 0f, 20f), new Vector3(0f, 0f, 12f), 3f, c, "RotateCharacter1");
		Walk(go, new Vector3(0f, 0f, 12f), new Vector3(0f, 0f, 9f), 2f, c, "PlayingPosingAnimations2");
		Walk(go, new Vector3(0f, 0f, 9f), new Vector3(0f, 0f, 12f), 2f, c, "RampPosingAtCenter3");
		Walk(go, new Vector3(0f, 0f, 12f), new Vector3(0f, 0f, 16f), 2f, c, "RotatingCharacterAtRampEnd4");
		Walk(go, new Vector3(0f, 0f, 16f), new Vector3(3f, 0f, 16f), 2f, c, "PlayingPosingAnimationsBottomRight");

		// The main camera on a panning rig; it closes in on the model when she has posed.
		c.defaultCameraPosition = new Vector3(0f, 2f, -5f);
		c.cameraPanningTween = Add<TweenPosition>(name + "CameraRig", stage);
		c.cameraPanningTween.from = c.defaultCameraPosition;
		c.cameraPanningTween.to = new Vector3(2f, 2f, -5f);
		c.cameraPanningTween.enabled = false;
		GameObject camera = Obj(name + "Camera", c.cameraPanningTween.gameObject);
		camera.AddComponent<Camera>();
		c.cameraTweenPosition = camera.AddComponent<TweenPosition>();
		c.cameraTweenPosition.from = Vector3.zero;
		c.cameraTweenPosition.to = new Vector3(0f, -0.5f, 4f);
		c.cameraTweenPosition.duration = 2f;
		c.cameraTweenPosition.enabled = false;
		c.cameraFOVTween = camera.AddComponent<TweenFOV>();
		c.cameraFOVTween.enabled = false;

		GameObject[] cameras = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			cameras[i] = Obj(name + "Camera" + (i + 1), stage, false);
			cameras[i].AddComponent<Camera>();
			TweenPosition tween = cameras[i].AddComponent<TweenPosition>();
			tween.from = new Vector3(-3f + i, 2f, -4f);
			tween.to = new Vector3(-2f + i, 2f, -3f);
			tween.duration = 3f;
			tween.enabled = false;
		}
		c.camera1 = cameras[0];
		c.camera2 = cameras[1];
		c.camera3 = cameras[2];
		c.camera4 = cameras[3];
		c.camera5 = cameras[4];
		c.camera6 = cameras[5];
		c.camera7 = cameras[6];

		c.sparkleParticleLeft = Particles(name + "SparkleLeft", stage, false);
		c.sparkleParticleRight = Particles(name + "SparkleRight", stage, false);
		c.petalParticles = Particles(name + "Petals1", stage, true);
		c.petalParticles2 = Particles(name + "Petals2", stage, true);
		c.petalParticles3 = Particles(name + "Petals3", stage, true);
		c.bubbleParticles = Particles(name + "Bubbles", stage, false);
		return c;
	}

	static void Walk(GameObject go, Vector3 from, Vector3 to, float duration, CelebrationDressupController c, string next)
	{
		TweenPosition tween = go.AddComponent<TweenPosition>();
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		tween.enabled = false;
		tween.onFinished.Add(new EventDelegate(c, next));
	}

	static GameObject Particles(string name, GameObject parent, bool active)
	{
		GameObject go = Obj(name, parent, active);
		go.AddComponent<ParticleEmitter>().emit = false;
		return go;
	}
}
