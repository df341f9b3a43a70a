/*
 * Sets a level's lighting, sky, water and weather sounds. initializeEffects picks one of six modes
 * by ID: it sets the sun colour, the shaders on the player, stick and boat materials, and the
 * water colours, then calls changeClimate. changeClimate swaps the skybox, ambient colour, fog and
 * water base material, and turns on snow or rain depending on the PLE preference. The rain modes
 * also set startRain. After that, Update rolls each frame for a thunder strike that plays a sound,
 * shows the lightning object and flickers the sun. The thunder flag keeps one strike's flicker
 * from overlapping another.
 */
using UnityEngine;
using System.Collections;

public class WeatherManager : MonoBehaviour {

	public Light sun;
	public Color earlyMorningSunLight;
	public Color morningSunLight;
	public Color morningRainSunLight;
	public Color eveningSunLight;
	public Color nightSunLight;
	public GameObject rain;
	public GameObject snow;
	public Material earlyMorningSkyBox;
	public Material morningSkyBox;
	public Material eveningSkyBox;
	public Material nightSkyBox;

	public bool earlyMorningMode;
	public bool morningMode;
	public bool morningRain;
	public bool eveningMode;
	public bool nightMode;
	public bool nightRainMode;

	public float earlyMorningExposure;
	public float morningExposure;
	public float morningRainExposure;
	public float eveningExpoure;
	public float nightExposure;

	public Color earlyMorningTint;
	public Color morningTint;
	public Color morningRainTint;
	public Color eveningTint;
	public Color nightTint;

	public Color earlyMorningFog;
	public Color morningFog;
	public Color morningRainFog;
	public Color eveningFog;
	public Color nightFog;

	/// <summary>
	/// True while a strike's flicker runs; startThundering checks it, so a strike started during
	/// that time does nothing.
	/// </summary>
	public bool thunder;
	/// <summary>
	/// Set only by the rain modes of initializeEffects, and nothing here clears it.
	/// </summary>
	public bool startRain;

	public AudioClip thunderSound;
	public AudioClip lightningSound;
	public AudioClip rainBg;
	public AudioSource weatherSoundSource;
	public AudioSource weatherBackground;
	public GameObject lightning;
	public bool fogIncrease;
	public bool fogDecrease;

	public Renderer waterBase;
	public Material earlyMorningWaterBase;
	public Material morningWaterBase;
	public Material eveningWaterBase;
	public Material nightWaterBase;
	
	/// <summary>
	/// Every renderer here gets both base and reflection colours from changeWaterColor.
	/// </summary>
	public Renderer[] water;

	public Color earlyMorningWaterColor;
	public Color morningWaterColor;
	public Color morningRainWaterColor;
	public Color nightWaterColor;
	public Color eveningWaterColor;

	public Color earlyMorningWaterReflectionColor;
	public Color morningWaterReflectionColor;
	public Color morningRainWaterReflection;
	public Color nightWaterReflectionColor;
	public Color eveningWaterReflectionColor;

	public Material playerMaterial;
	public Material stickMaterial;
	public Material boatMateril;

	public GameObject boatSkyBoxCamerera;

	public Color earlyMorningAmb;
	public Color morningAmb;
	public Color morningRainAmb;
	public Color eveningAmb;
	public Color nightAmb;

	void Start () {
		// The fog density and colour set by changeClimate show only while fog is on, so it is
		// forced on here.
		if (!RenderSettings.fog) {
			RenderSettings.fog = true;
		}
	}
	void Update(){
		if (startRain) {
			// Range(0, 3000) on ints returns 0 to 2999, so 5 values in 3000 start a strike: about
			// one per 600 frames, or roughly every 10 seconds at 60 fps.
			if (UnityEngine.Random.Range (0, 3000) < 5) {
				StartCoroutine (startThundering ());
			}
		}
	}
	/// <summary>
	/// The flag clears after the 0.7 seconds of flicker but before the 3-second wait, so a new
	/// strike can begin while the last lightning object is still active. The sun ends at intensity
	/// 2 whatever it was before.
	/// </summary>
	IEnumerator startThundering(){
		if (!thunder) {
			thunder = true;
			playThounderSound ();
			lightning.SetActive (true);
			showLightning ();
			yield return new WaitForSeconds (0.3f);
			sun.intensity = 8f;
			yield return new WaitForSeconds (0.1f);
			sun.intensity = 2f;
			yield return new WaitForSeconds (0.2f);
			sun.intensity = 8f;
			yield return new WaitForSeconds (0.1f);
			sun.intensity = 2f;
			thunder = false;
			yield return new WaitForSeconds (3f);
			lightning.SetActive (false);
		}
	}
	public void playThounderSound(){
		weatherSoundSource.clip = thunderSound;
		// A sound that is already playing is not restarted.
		if (!weatherSoundSource.isPlaying) {
			weatherSoundSource.Play ();
		}
	}
	public void playBg(AudioClip ac){
		weatherBackground.clip = ac;
		weatherBackground.Play ();
	}
	public void showLightning(){

	}
	/// <summary>
	/// IDs 0 to 5 select early morning, morning, morning rain, evening, night and night rain; any
	/// other ID changes nothing. Evening swaps only the player shader and night changes no shaders,
	/// so those materials keep whatever shaders they already had.
	/// </summary>
	public void initializeEffects(int EffectID){
		Shader blend = Shader.Find ("Mobile/Bumped Specular");
		switch(EffectID){
		case 0:  //EarlyMorning Mode			
			Shader diffuse = Shader.Find ("Mobile/Bumped Diffuse");
			changeClimate ("EarlyMorning");
			sun.color = earlyMorningSunLight;
			changeWaterColor (earlyMorningWaterColor, earlyMorningWaterReflectionColor);
			playerMaterial.shader = diffuse;
			stickMaterial.shader = diffuse;
			boatMateril.shader = blend;			
			break;
		case 1: //Morning Mode
			Shader diffuse1 = Shader.Find ("Mobile/Bumped Diffuse");			
			changeClimate ("Morning");
			sun.color = morningSunLight;
			changeWaterColor (morningWaterColor, morningWaterReflectionColor);
			playerMaterial.shader = diffuse1;
			stickMaterial.shader = diffuse1;
			boatMateril.shader = blend;
			break;
		case 2: //MOrning Rain
			// The rain modes set startRain, which Update checks for thunder; the other modes leave
			// it unchanged.
			startRain = true;
			Shader standard = Shader.Find("Standard");
			sun.color = morningRainSunLight;
			changeClimate ("MorningRain");
			changeWaterColor (morningRainWaterColor, morningRainWaterReflection);
			playerMaterial.shader = standard;
			stickMaterial.shader = standard;
			boatMateril.shader = standard;

			break;
		case 3: //Evening
			sun.color = eveningSunLight;
			changeClimate ("Evening");
			changeWaterColor (eveningWaterColor, eveningWaterReflectionColor);
			playerMaterial.shader = Shader.Find ("Mobile/Bumped Diffuse");
			break;
		case 4: //Night
			sun.color = nightSunLight;
			changeClimate ("Night");
			changeWaterColor (nightWaterColor, nightWaterReflectionColor);
			break;
		case 5: //Night Rain
			startRain = true;
			Shader standard1 = Shader.Find("Standard");
			sun.color = nightSunLight;
			changeClimate ("NightRain");
			changeWaterColor (nightWaterColor, nightWaterReflectionColor);
			playerMaterial.shader = standard1;
			stickMaterial.shader = standard1;
			boatMateril.shader = standard1;
			break;
		}
	}
	public void changeClimate(string option){
		// Each case gives the main skybox and the boat camera's Skybox the same material. Each
		// call also rotates that camera 2 degrees about x, so repeated calls add up. Exposure and
		// tint are written onto the skybox material itself, so both skies show them.
		switch(option){
		case "EarlyMorning":			
			RenderSettings.skybox = earlyMorningSkyBox;
			RenderSettings.ambientSkyColor = earlyMorningAmb;
			waterBase.material = earlyMorningWaterBase;
			boatSkyBoxCamerera.GetComponent<Skybox> ().material = earlyMorningSkyBox;
			boatSkyBoxCamerera.transform.Rotate (2, 0, 0);
			RenderSettings.skybox.SetFloat("_Exposure", earlyMorningExposure);
			RenderSettings.skybox.SetColor ("_Tint", earlyMorningTint);
			// Fog density is 0.002 for early morning, night and night rain, and 0.0015 for the
			// other modes.
			RenderSettings.fogDensity = 0.002f;
			RenderSettings.fogColor = earlyMorningFog;	
			// Early morning, morning and night call enableSnow, which can turn snow on but never
			// turns rain on; evening calls neither helper.
			enableSnow ();		
			break;
		case "Morning":
			RenderSettings.skybox = morningSkyBox;
			RenderSettings.ambientSkyColor = morningAmb;
			waterBase.material = morningWaterBase;
			boatSkyBoxCamerera.GetComponent<Skybox> ().material = morningSkyBox;
			boatSkyBoxCamerera.transform.Rotate (2, 0, 0);
			RenderSettings.skybox.SetFloat("_Exposure", morningExposure);
			RenderSettings.skybox.SetColor ("_Tint", morningTint);
			RenderSettings.fogDensity = 0.0015f;
			RenderSettings.fogColor = morningFog;			
			enableSnow ();
			break;
		case "Evening":
			RenderSettings.skybox = eveningSkyBox;
			RenderSettings.ambientSkyColor = eveningAmb;
			waterBase.material = eveningWaterBase;
			boatSkyBoxCamerera.GetComponent<Skybox> ().material = eveningSkyBox;
			boatSkyBoxCamerera.transform.Rotate (2, 0, 0);
			RenderSettings.skybox.SetFloat("_Exposure", eveningExpoure);
			RenderSettings.skybox.SetColor ("_Tint", eveningTint);
			RenderSettings.fogDensity = 0.0015f;
			RenderSettings.fogColor = eveningFog;
			break;
		case "Night":
			RenderSettings.skybox = nightSkyBox;
			RenderSettings.ambientSkyColor = nightAmb;
			waterBase.material = nightWaterBase;
			boatSkyBoxCamerera.GetComponent<Skybox> ().material = nightSkyBox;
			boatSkyBoxCamerera.transform.Rotate (2, 0, 0);
			RenderSettings.skybox.SetFloat("_Exposure", nightExposure);
			RenderSettings.skybox.SetColor ("_Tint", nightTint);
			RenderSettings.fogDensity = 0.002f;
			RenderSettings.fogColor = nightFog;
			enableSnow ();
			break;
		case "NightRain":
			RenderSettings.skybox = nightSkyBox;
			RenderSettings.ambientSkyColor = nightAmb;
			waterBase.material = nightWaterBase;
			boatSkyBoxCamerera.GetComponent<Skybox> ().material = nightSkyBox;
			boatSkyBoxCamerera.transform.Rotate (2, 0, 0);
			RenderSettings.skybox.SetFloat("_Exposure", nightExposure);
			RenderSettings.skybox.SetColor ("_Tint", nightTint);
			RenderSettings.fogDensity = 0.002f;
			RenderSettings.fogColor = nightFog;
			// The rain modes call checkRainAndSnow, which shows snow instead of rain when PLE is
			// 3.
			checkRainAndSnow ();
			break;
		case "MorningRain":
			RenderSettings.skybox = morningSkyBox;
			RenderSettings.ambientSkyColor = morningRainAmb;
			waterBase.material = morningWaterBase;
			boatSkyBoxCamerera.GetComponent<Skybox> ().material = morningSkyBox;
			boatSkyBoxCamerera.transform.Rotate (2, 0, -0);
			RenderSettings.skybox.SetFloat("_Exposure", morningRainExposure);
			RenderSettings.skybox.SetColor ("_Tint", morningRainTint);
			RenderSettings.fogDensity = 0.0015f;
			RenderSettings.fogColor = morningRainFog;
			checkRainAndSnow ();
			break;
		}
	}
	public void changeWaterColor(Color myBaseColor,Color myReflectionColor){	
		for(int i = 0 ; i < water.Length ; i++){
			// Renderer.material gives each renderer its own material instance, so these colours
			// stay off the shared asset.
			water [i].material.SetColor ("_BaseColor", myBaseColor);
			water [i].material.SetColor ("_ReflectionColor", myReflectionColor);
		}
	}	
	public void checkRainAndSnow(){
		// UILevel.selectEnvironmentScene writes PLE as 1, 2 or 3. A value of 3 shows snow;
		// anything else, including the default 0 when the key is unset, shows rain and plays the
		// rain background clip.
		int level = PlayerPrefs.GetInt ("PLE");
		if (level == 3) {
			snow.SetActive (true);
		} else {
			rain.SetActive (true);
			playBg (rainBg);
		}
	}
	public void enableSnow(){
		// Unlike checkRainAndSnow, values other than 3 do nothing here, so the dry modes never
		// start rain.
		int level = PlayerPrefs.GetInt ("PLE");
		if (level == 3) {
			snow.SetActive (true);
		} 
	}
}
