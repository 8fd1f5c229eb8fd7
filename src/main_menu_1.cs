/*
 * Drives a Unity main menu by switching panel GameObjects on and off in response to button
 * callbacks. The main flow runs from the main menu to mission selection, then level selection,
 * then weapon selection, with side flows for settings, store, rate-us and exit. Start first writes
 * default PlayerPrefs, then reads the mute flags, then either jumps straight to weapon selection
 * (when GameManager1.make_weapon_selection is set) or shows the ad panel. The chosen mission is
 * held in the static mission_no and combined with the pressed level into GameManager.level_no.
 * Most button handlers send "Click" to the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class main_menu_1 : MonoBehaviour
{

	/// <summary>
	/// True when the "Music" pref is "yes", so "yes" means muted; sound uses the same convention.
	/// </summary>
	private bool isMusicMute;
	private bool isSoundMute;

	public GameObject level_selection_panel;
	public GameObject setting_menu_panel;
	public GameObject main_menu_panel;
	public GameObject mission_selection_panel;
	public GameObject Weapon_Selection;
	public GameObject rate_us_panel;
	public GameObject adv_panel;
	public GameObject header_panel;
	public GameObject store_panel;
	public GameObject store_penel_play;
	public GameObject nec_panel;

	int level_no;
	GameObject ads_obj;
	public GameObject[] anim;
	bool once;
	public GameObject want_to_rate;

	public GameObject[] settings_music_btn;

	public GameObject[] settings_sound_btn;
	Color default_color;

	public GameObject main_menu_item;
		
	int current_weapon=-1;
	int levels_unlocked=1;
	/// <summary>
	/// Static, so the value outlives this component; mission_btn_pressed sets it and
	/// level_btn_pressed reads it.
	/// </summary>
	public static int mission_no=0;

	void Awake()
	{
		// Awake runs before Start, so the end-of-game flag is cleared before any menu logic runs.
		game_data.is_game_end = false;
	}

	// Use this for initialization
	void Start()
	{
		// Must run before the pref reads below so that first-launch keys already hold their
		// defaults.
		set_player_prefs();
		if (PlayerPrefs.GetString("Music") == "yes"){
			isMusicMute = true;
		}else{
			isMusicMute = false;
		}

		if (PlayerPrefs.GetString("Sound") == "yes"){
			isSoundMute = true;
		}else{
			isSoundMute = false;
		}


		if(!PlayerPrefs.HasKey("levels_unlocked")){
			PlayerPrefs.SetInt("levels_unlocked" , 1);
		}

		if(!PlayerPrefs.HasKey("yes_no_rate_us")){
			PlayerPrefs.SetInt("yes_no_rate_us",1);
		}

		PlayerPrefs.SetString("like_game", "yes");

		levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");

		// The flag is cleared as soon as it is read, so only the next menu load opens weapon
		// selection directly.
		if(GameManager1.make_weapon_selection){
			GameManager1.make_weapon_selection=false;
			main_menu_panel.SetActive(false);
			main_menu_item.SetActive(false);
			// Ads are requested only in a dev_release build once Playing_first_time is 0;
			// set_player_prefs seeds that key with 1, which suppresses ads on a fresh install.
			if(read_date.dev_release && PlayerPrefs.GetInt("Playing_first_time",0) == 0){
				show_ads();
			}
			Weapon_Selection.SetActive(true);
			adv_panel.SetActive(false);
		}else{
			adv_panel.SetActive(true);
		}

		// ads_obj stays null when no object carries the tag, and show_ads checks for that.
		if(GameObject.FindGameObjectWithTag("ads_obj")!=null){
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.orientation = ScreenOrientation.LandscapeLeft;

		// Refreshes every show_values display after Start has written the prefs.
		foreach(show_values a in FindObjectsOfType(typeof(show_values))){
			a.show();
		}
	}

	public void play_btn_presssed()
	{
		main_menu_panel.SetActive(false);
		main_menu_item.SetActive(false);
		adv_panel.SetActive(true);
		mission_selection_panel.SetActive(true);
		header_panel.SetActive(true);
		Camera.main.SendMessage("Click");

		// Hides the menu's animated objects while the mission panel is shown.
		if(anim.Length>0){
			foreach(GameObject a in anim){
				a.SetActive(false);
			}
		}
	}

	public void setting_btn_pressed()
	{
		main_menu_panel.SetActive(false);
		main_menu_item.SetActive(false);
		if(read_date.dev_release && PlayerPrefs.GetInt("Playing_first_time",0) == 0){
			show_ads();
		}
		setting_menu_panel.SetActive(true);
		Camera.main.SendMessage("Click");

		if(anim.Length>0){
			foreach(GameObject a in anim){
				a.SetActive(false);
			}
		}
	}

	public void exit()
	{
		if(read_date.dev_release && PlayerPrefs.GetInt("Playing_first_time",0) == 0){
			show_ads();
		}
		rate_us_panel.SetActive(true);
		Camera.main.SendMessage("Click");
	}

	public void rate_us_btn_pressed()
	{
		PlayerPrefs.SetInt("rate_us_pressed" , 1);
		Application.OpenURL(links.rate_us_link);
		Camera.main.SendMessage("Click");
	}

	public void more_game_pressed()
	{
		Application.OpenURL(links.more_games_link);
		Camera.main.SendMessage("Click");
	}

	public void mission_btn_pressed(int mission_no1)
	{
		mission_no = mission_no1;
		mission_selection_panel.SetActive(false);
		level_selection_panel.SetActive(true);
		Camera.main.SendMessage("Click");
	}

	public void back_of_mission_pressed()
	{
		main_menu_panel.SetActive(true);
		main_menu_item.SetActive(true);
		adv_panel.SetActive(true);
		mission_selection_panel.SetActive(false);
		Camera.main.SendMessage("Click");
	}

	public void level_btn_pressed(int level_no_pressed)
	{
		level_no = level_no_pressed;
		// Each mission spans 20 levels, so mission 2, level 3 gives 3 + 2*20 = 43.
		level_no += mission_no*20; 
		GameManager.level_no = level_no;
		level_selection_panel.SetActive(false);
		if(read_date.dev_release && PlayerPrefs.GetInt("Playing_first_time",0) == 0){
			show_ads();
		}
		Weapon_Selection.SetActive(true);
		adv_panel.SetActive(false);
		Camera.main.SendMessage("Click");
	}

	public void back_of_level_selection_pressed()
	{
		adv_panel.SetActive(true);
		level_selection_panel.SetActive(false);
		mission_selection_panel.SetActive(true);
		Camera.main.SendMessage("Click");
	}
		

	public void music_clicked(GameObject button_clicked)
	{
		

		// Toggles the flag, saves it as "yes"/"no" and copies it to GameManager1 so that other
		// scenes see the change.
		if (!isMusicMute) {
			Camera.main.SendMessage("Click");
			isMusicMute = true;
			PlayerPrefs.SetString("Music","yes");
			GameManager1.isMusicMute = true;
		}else{
			Camera.main.SendMessage("Click");
			isMusicMute = false;
			PlayerPrefs.SetString("Music","no");
			GameManager1.isMusicMute = false;
		}
		// The button must have a component with sprite_swap, because SendMessage by default
		// reports an error when nothing receives the call.
		button_clicked.SendMessage("sprite_swap");
	}

	public void sound_clicked(GameObject sound_btnClicked)
	{
		if (!isSoundMute) {
			Camera.main.SendMessage("Click");
			isSoundMute = true;
			PlayerPrefs.SetString("Sound","yes");
			GameManager1.isSoundMute = true;
		}else{
			Camera.main.SendMessage("Click");
			isSoundMute = false;
			PlayerPrefs.SetString("Sound","no");
			GameManager1.isSoundMute = false;
		}
		sound_btnClicked.SendMessage("sprite_swap2");

	}

	public void back_of_setting_pressed()
	{
		setting_menu_panel.SetActive(false);
		main_menu_panel.SetActive(true);
		main_menu_item.SetActive(true);
		Camera.main.SendMessage("Click");
	}

	public void show_ads()
	{
		if(ads_obj!=null)
			ads_obj.SendMessage("start_ad");
	}

	public void open_more_games1()
	{
		Application.OpenURL(links.more_games_link1);
	}

	public void store_open(){
		// Opens the play store only when neither store panel is already open, which avoids
		// stacking them.
		if(!store_penel_play.activeSelf && !store_panel.activeSelf){
			adv_panel.SetActive(true);
			store_penel_play.SetActive(true);
		}
	}

	public void show_pop_up()
	{
		rate_us_panel.SetActive(true);
	}

	public void quit()
	{
		Application.Quit();
	}

	public void exit_rate()
	{

		if(read_date.dev_release && PlayerPrefs.GetInt("Playing_first_time",0) == 0){
			show_ads();
		}

		// Until the rate button has been pressed once, exiting shows the rate-us popup instead of
		// quitting.
		if (PlayerPrefs.GetInt("rate_us_pressed", 0) == 0) {
			show_pop_up ();
		} else {
			Application.Quit();
		}
	}

	/// <summary>
	/// 1 means yes and opens the rate popup; 0 means no and quits; any other value does nothing.
	/// </summary>
	public void yes_or_no(int temp)
	{
		if(temp == 1)
		{
			want_to_rate.SetActive(false);
			PlayerPrefs.SetInt("yes_no_rate_us",1);
			show_pop_up();
		}
		else if(temp == 0)
		{
			want_to_rate.SetActive(false);
			PlayerPrefs.SetInt("yes_no_rate_us",0);
			Application.Quit();
		}
	}

	public void nec_open(){
		if(!nec_panel.activeSelf){
			nec_panel.SetActive(true);
		}
	}

	public void share_game(){
		// Needs a Share component in the scene, since its result is used without a null check.
		Share s = FindObjectOfType(typeof(Share)) as Share;
		s.share_game();
	}

	public void privacy(){
		Application.OpenURL(links.privacy_link);
	}

	public void remove_adds(){
		// Searches for the tagged ads object again if Start found none.
		if(ads_obj==null)
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");

		if(ads_obj!=null)
			ads_obj.SendMessage("buy_remove_ads");
	}

	public void Fb_open(){
		Application.OpenURL (links.fb_link);
	}

	/// <summary>
	/// Writes each default only when its key is missing, so saved progress is kept, e.g. a new
	/// player gets 10 coins, 3 air strikes and 2 medic packs.
	/// </summary>
	void set_player_prefs()
	{
		if(!PlayerPrefs.HasKey("sen_value")){
			PlayerPrefs.SetFloat("sen_value" , 0.5f);
		}

		if(!PlayerPrefs.HasKey("Playing_first_time")){
			PlayerPrefs.SetInt("Playing_first_time",1);
		}

		if(!PlayerPrefs.HasKey("total_coins")){
			PlayerPrefs.SetInt("total_coins",10);
		}

		if(!PlayerPrefs.HasKey("air_strike_count")){
			PlayerPrefs.SetInt("air_strike_count",3);
		}

		if(!PlayerPrefs.HasKey("medic_pack_count")){
			PlayerPrefs.SetInt("medic_pack_count",2);
		}

		if(!PlayerPrefs.HasKey("tut")){
			PlayerPrefs.SetInt("tut",0);
		}

		if(!PlayerPrefs.HasKey("rate_us_pressed")){
			PlayerPrefs.SetInt("rate_us_pressed" , 0);
		}

		foreach(show_values a in FindObjectsOfType(typeof(show_values))){
			a.show();
		}
	}

	public void simple_back_store(){
		// The check has an empty body, so the store panel is always closed whatever panel is
		// active.
		if(Weapon_Selection.activeInHierarchy){

		}
		store_penel_play.SetActive(false);
	}	


	public void simple_back_nec(){
		if(Weapon_Selection.activeInHierarchy){

		}
		nec_panel.SetActive(false);
	}
}
