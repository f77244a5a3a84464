#pragma warning disable 1591

namespace SmartHome.Droid {
	
	
	/// <summary>Auto-generated class representing the resources of this project's Resource.</summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		public class Animation {
			
			public const int abc_fade_out = 2130968606;
			
			public const int abc_slide_in_bottom = 2130968607;
			
			public const int abc_slide_in_top = 2130968605;
			
			public const int abc_slide_out_bottom = 2130968608;
			
			public const int activity_slide_in_bottom = 2130968576;
			
			public const int activity_slide_in_top = 2130968579;
			
			public const int activity_slide_out_bottom = 2130968578;
			
			public const int activity_slide_out_top = 2130968577;
			
			public const int fade = 2130968580;
			
			public const int hold = 2130968610;
			
			public const int side_slide_in_from_left_activity = 2130968604;
			
			public const int side_slide_in_from_right_activity = 2130968602;
			
			public const int side_slide_out_to_left_activity = 2130968603;
			
			public const int side_slide_out_to_right_activity = 2130968601;
			
			public const int slide_in_left = 2130968609;
			
			public const int slide_in_right = 2130968581;
			
			public const int slide_out_left = 2130968582;
			
			public const int slide_out_right = 2130968611;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public class Color {
			
			public const int actual_temp_darker = 2131361793;
			
			public const int greenchart = 2131361799;
			
			public const int greenchart_light = 2131361800;
			
			public const int mainColor = 2131361792;
			
			public const int set_temp_darker = 2131361794;
			
			public const int splineBehind = 2131361795;
			
			public const int yellowchart = 2131361797;
			
			public const int yellowchart_light = 2131361798;
			
			public const int zenritroPrimaryColor = 2131361796;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Drawable {
			
			public const int boiler = 2130837513;
			
			public const int ButtonBackgroundAuthenticate = 2130837506;
			
			public const int ButtonBackgroundLogout = 2130837507;
			
			public const int fan = 2130837511;
			
			public const int LightBackgroundActive = 2130837508;
			
			public const int LightBackgroundDarkstyle = 2130837509;
			
			public const int line_divider = 2130837504;
			
			public const int notification_icon_background = 2130837510;
			
			public const int QUAVIREX_huisje_640 = 2130837505;
			
			public const int socket = 2130837512;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			public const int AccountButton = 2131427695;
			
			public const int actionbar = 2131427724;
			
			public const int ActivationLoginButton = 2131427746;
			
			public const int advicesListView = 2131427712;
			
			public const int AgreeTermsView = 2131427694;
			
			public const int AppVersion = 2131427745;
			
			public const int BadHtmlSnippet = 2131427690;
			
			public const int BlackListSwitch = 2131427725;
			
			public const int BlockStatus = 2131427709;
			
			public const int body_layout = 2131427729;
			
			public const int btnSetEntityIcon = 2131427752;
			
			public const int cameraSurfaceView = 2131427753;
			
			public const int chartLayout = 2131427769;
			
			public const int chartview = 2131427768;
			
			public const int clientDetailLayout = 2131427723;
			
			public const int clientLayout = 2131427722;
			
			public const int Co2Annotation = 2131427684;
			
			public const int CO2Switcher = 2131427685;
			
			public const int ConfirmButton = 2131427727;
			
			public const int delete = 2131427754;
			
			public const int device_select_recyclerView = 2131427755;
			
			public const int error_bar = 2131427683;
			
			public const int fab = 2131427716;
			
			public const int FeedbackButton = 2131427744;
			
			public const int feedHeader = 2131427766;
			
			public const int FeedItemsListView = 2131427763;
			
			public const int feedTimeLabel = 2131427764;
			
			public const int feedTitle = 2131427765;
			
			public const int frameLayoutChartView = 2131427767;
			
			public const int frameLayoutModemClientSelection = 2131427717;
			
			public const int HistoryText = 2131427689;
			
			public const int houseImage = 2131427732;
			
			public const int listViewClients = 2131427721;
			
			public const int LiveUsage = 2131427703;
			
			public const int LiveUsageUnlock = 2131427704;
			
			public const int LoginButton = 2131427692;
			
			public const int MainContentLayoutId = 2131296379;
			
			public const int menu_settings = 2131427688;
			
			public const int modemAdviceContentLayout = 2131427714;
			
			public const int modemAdviceDetailLayout = 2131427713;
			
			public const int ModemUnlock = 2131427710;
			
			public const int MoistureSwitcher = 2131427686;
			
			public const int more = 2131427756;
			
			public const int MoreList = 2131427742;
			
			public const int MvvmCrossTagId = 2131427343;
			
			public const int MvxBindingTagUnique = 2131427344;
			
			public const int accessPointSpinner = 2131427540;
			
			public const int action0 = 2131427615;
			
			public const int actionGridLayout = 2131427466;
			
			public const int action_bar = 2131427451;
			
			public const int action_bar_activity_content = 2131427329;
			
			public const int action_bar_container = 2131427450;
			
			public const int action_bar_root = 2131427446;
			
			public const int action_bar_spinner = 2131427330;
			
			public const int action_bar_subtitle = 2131427417;
			
			public const int action_bar_title = 2131427416;
			
			public const int action_container = 2131427612;
			
			public const int action_context_bar = 2131427452;
			
			public const int action_divider = 2131427619;
			
			public const int action_image = 2131427613;
			
			public const int action_menu_divider = 2131427331;
			
			public const int action_menu_presenter = 2131427332;
			
			public const int action_mode_bar = 2131427448;
			
			public const int action_mode_bar_stub = 2131427447;
			
			public const int action_mode_close_button = 2131427418;
			
			public const int action_text = 2131427614;
			
			public const int actions = 2131427628;
			
			public const int actionsRecyclerView = 2131427538;
			
			public const int activity_chooser_view_content = 2131427419;
			
			public const int add = 2131427389;
			
			public const int adjust_height = 2131427350;
			
			public const int adjust_width = 2131427351;
			
			public const int alertTitle = 2131427439;
			
			public const int alignBounds = 2131427360;
			
			public const int alignMargins = 2131427361;
			
			public const int all = 2131427405;
			
			public const int allowedPhonesRecyclerView = 2131427555;
			
			public const int always = 2131427393;
			
			public const int appBarLayout = 2131427482;
			
			public const int appbar = 2131427473;
			
			public const int armedTitle = 2131427545;
			
			public const int auto = 2131427355;
			
			public const int basic = 2131427414;
			
			public const int beginning = 2131427391;
			
			public const int bottom = 2131427362;
			
			public const int button2 = 2131427479;
			
			public const int buttonPanel = 2131427426;
			
			public const int button_chatbox_send = 2131427596;
			
			public const int camerasRecyclerView = 2131427541;
			
			public const int cancelImage = 2131427501;
			
			public const int cancel_action = 2131427616;
			
			public const int center = 2131427363;
			
			public const int center_horizontal = 2131427364;
			
			public const int center_vertical = 2131427365;
			
			public const int chains = 2131427415;
			
			public const int checkbox = 2131427442;
			
			public const int chronometer = 2131427624;
			
			public const int clip_horizontal = 2131427366;
			
			public const int clip_vertical = 2131427367;
			
			public const int codeButton = 2131427496;
			
			public const int collapseActionView = 2131427394;
			
			public const int comfortLayout = 2131427569;
			
			public const int comfortSetButton = 2131427571;
			
			public const int comfortText = 2131427570;
			
			public const int comfortValueText = 2131427572;
			
			public const int configurationLayout = 2131427531;
			
			public const int confirmPasswordEditText = 2131427488;
			
			public const int connectionLayout = 2131427506;
			
			public const int connectionTitle = 2131427546;
			
			public const int container = 2131427511;
			
			public const int content = 2131427486;
			
			public const int contentFrame = 2131427654;
			
			public const int contentPanel = 2131427429;
			
			public const int content_frame = 2131427475;
			
			public const int controllerGridLayout = 2131427495;
			
			public const int controllerPhoneEditText = 2131427553;
			
			public const int controllerSpinner = 2131427528;
			
			public const int controllerTitle = 2131427527;
			
			public const int controllersRecyclerView = 2131427539;
			
			public const int coordinator = 2131427512;
			
			public const int coordinatorLayout = 2131427536;
			
			public const int countrySpinner = 2131427644;
			
			public const int custom = 2131427436;
			
			public const int customPanel = 2131427435;
			
			public const int dark = 2131427356;
			
			public const int decor_content_parent = 2131427449;
			
			public const int default_activity_button = 2131427422;
			
			public const int deleteImage = 2131427498;
			
			public const int design_bottom_sheet = 2131427514;
			
			public const int design_menu_item_action_area = 2131427521;
			
			public const int design_menu_item_action_area_stub = 2131427520;
			
			public const int design_menu_item_text = 2131427519;
			
			public const int design_navigation_view = 2131427518;
			
			public const int deviceGridLayout = 2131427523;
			
			public const int deviceLayout = 2131427530;
			
			public const int deviceRecyclerView = 2131427544;
			
			public const int devicesRecyclerView = 2131427605;
			
			public const int dhwComfortLayout = 2131427560;
			
			public const int dhwComfortSetButton = 2131427562;
			
			public const int dhwComfortText = 2131427561;
			
			public const int dhwComfortValueText = 2131427563;
			
			public const int dhwRedusedLayout = 2131427564;
			
			public const int dhwRedusedSetButton = 2131427566;
			
			public const int dhwRedusedText = 2131427565;
			
			public const int dhwRedusedValueText = 2131427567;
			
			public const int disableHome = 2131427378;
			
			public const int doneButton = 2131427604;
			
			public const int doneImage = 2131427500;
			
			public const int drawer_layout = 2131427471;
			
			public const int editImage = 2131427497;
			
			public const int editPlaceButton = 2131427551;
			
			public const int edit_query = 2131427453;
			
			public const int edittext_chatbox = 2131427595;
			
			public const int electroLayout = 2131427648;
			
			public const int emailEditText = 2131427484;
			
			public const int end = 2131427368;
			
			public const int endTimeEditText = 2131427641;
			
			public const int end_padder = 2131427634;
			
			public const int enterAlways = 2131427398;
			
			public const int enterAlwaysCollapsed = 2131427399;
			
			public const int error_container1 = 2131427489;
			
			public const int error_icon1 = 2131427490;
			
			public const int error_message1 = 2131427491;
			
			public const int eventGridLayout = 2131427524;
			
			public const int exitUntilCollapsed = 2131427400;
			
			public const int expand_activities_button = 2131427420;
			
			public const int expanded_menu = 2131427441;
			
			public const int fill = 2131427369;
			
			public const int fill_horizontal = 2131427370;
			
			public const int fill_vertical = 2131427371;
			
			public const int @fixed = 2131427407;
			
			public const int gsmLayout = 2131427508;
			
			public const int home = 2131427333;
			
			public const int homeAsUp = 2131427379;
			
			public const int horizontal = 2131427358;
			
			public const int humidityLayout = 2131427652;
			
			public const int hybrid = 2131427345;
			
			public const int icon = 2131427424;
			
			public const int icon_group = 2131427629;
			
			public const int icon_only = 2131427352;
			
			public const int ifRoom = 2131427395;
			
			public const int image = 2131427421;
			
			public const int imageView = 2131427502;
			
			public const int imageView2 = 2131427503;
			
			public const int image_view_row_icon = 2131427601;
			
			public const int info = 2131427625;
			
			public const int innerText = 2131427639;
			
			public const int ipAddressLayout = 2131427548;
			
			public const int item_touch_helper_previous_elevation = 2131427328;
			
			public const int largeLabel = 2131427510;
			
			public const int layout_chatbox = 2131427594;
			
			public const int left = 2131427372;
			
			public const int leftButton = 2131427480;
			
			public const int light = 2131427357;
			
			public const int line1 = 2131427630;
			
			public const int line3 = 2131427632;
			
			public const int lineView = 2131427593;
			
			public const int listMode = 2131427376;
			
			public const int list_item = 2131427423;
			
			public const int locationLayout = 2131427505;
			
			public const int lockImageView = 2131427483;
			
			public const int loginEditText = 2131427468;
			
			public const int logoImageView = 2131427467;
			
			public const int luminanceLayout = 2131427651;
			
			public const int main_frame = 2131427472;
			
			public const int main_message = 2131427591;
			
			public const int map = 2131427588;
			
			public const int masked = 2131427656;
			
			public const int media_actions = 2131427618;
			
			public const int menu_add = 2131427663;
			
			public const int menu_chs = 2131427672;
			
			public const int menu_cht = 2131427673;
			
			public const int menu_delete = 2131427666;
			
			public const int menu_done = 2131427658;
			
			public const int menu_edit = 2131427667;
			
			public const int menu_gb = 2131427669;
			
			public const int menu_languages = 2131427668;
			
			public const int menu_remove_controller = 2131427662;
			
			public const int menu_ru = 2131427671;
			
			public const int menu_show_devices = 2131427661;
			
			public const int menu_show_events = 2131427660;
			
			public const int menu_site = 2131427664;
			
			public const int menu_synchronization = 2131427665;
			
			public const int menu_uk = 2131427670;
			
			public const int messageRecycleView = 2131427592;
			
			public const int messageRecyclerView = 2131427597;
			
			public const int meteoLayout = 2131427647;
			
			public const int middle = 2131427392;
			
			public const int mini = 2131427406;
			
			public const int modeLayout = 2131427556;
			
			public const int moreImage = 2131427504;
			
			public const int multiply = 2131427384;
			
			public const int nameEditText = 2131427499;
			
			public const int nativeLanguageSpinner = 2131427643;
			
			public const int nav_actions = 2131427678;
			
			public const int nav_cameras = 2131427677;
			
			public const int nav_controllers = 2131427675;
			
			public const int nav_devices = 2131427676;
			
			public const int nav_events = 2131427679;
			
			public const int nav_exit = 2131427682;
			
			public const int nav_footer = 2131427680;
			
			public const int nav_home = 2131427674;
			
			public const int nav_items = 2131427659;
			
			public const int nav_languages = 2131427657;
			
			public const int nav_profile = 2131427681;
			
			public const int navigation_frame = 2131427476;
			
			public const int navigation_header_container = 2131427517;
			
			public const int navigation_view = 2131427600;
			
			public const int never = 2131427396;
			
			public const int newMessageActionButton = 2131427598;
			
			public const int next_step1 = 2131427494;
			
			public const int next_step_button_container1 = 2131427493;
			
			public const int NextSetPoint = 2131427749;
			
			public const int noInternetTextView = 2131427636;
			
			public const int none = 2131427346;
			
			public const int normal = 2131427347;
			
			public const int notification_background = 2131427627;
			
			public const int notification_main_column = 2131427621;
			
			public const int notification_main_column_container = 2131427620;
			
			public const int offlineImageView = 2131427635;
			
			public const int onlineLayout = 2131427547;
			
			public const int OrderButton = 2131427726;
			
			public const int OrderHardware = 2131427751;
			
			public const int packed = 2131427412;
			
			public const int parallax = 2131427403;
			
			public const int parent = 2131427409;
			
			public const int parentPanel = 2131427428;
			
			public const int passwordEditText = 2131427470;
			
			public const int passwordTextInputLayout = 2131427469;
			
			public const int PasswordView = 2131427691;
			
			public const int phoneEditText = 2131427554;
			
			public const int pin = 2131427404;
			
			public const int placeImage = 2131427550;
			
			public const int placeName = 2131427552;
			
			public const int placeTitle = 2131427549;
			
			public const int pressureLayout = 2131427653;
			
			public const int ProductName = 2131427748;
			
			public const int ProductRecyclerView = 2131427718;
			
			public const int progress_circular = 2131427334;
			
			public const int progress_horizontal = 2131427335;
			
			public const int progressBarVideo = 2131427733;
			
			public const int propertiesRecyclerView = 2131427585;
			
			public const int radio = 2131427444;
			
			public const int recyclerView = 2131427586;
			
			public const int reducedLayout = 2131427573;
			
			public const int reducedSetButton = 2131427575;
			
			public const int reducedText = 2131427574;
			
			public const int reducedValueText = 2131427576;
			
			public const int refreshController = 2131427529;
			
			public const int refresherLayout = 2131427537;
			
			public const int repetitionInfo = 2131427535;
			
			public const int repetitionList = 2131427599;
			
			public const int right = 2131427373;
			
			public const int rightButton = 2131427481;
			
			public const int right_icon = 2131427626;
			
			public const int right_side = 2131427622;
			
			public const int roomsRecyclerView = 2131427606;
			
			public const int RoomTemperature = 2131427698;
			
			public const int RouterStatus = 2131427707;
			
			public const int RssViewPager = 2131427761;
			
			public const int rv_controllers = 2131427758;
			
			public const int rvDeviceInfo = 2131296409;
			
			public const int rvMainRuCodes = 2131427757;
			
			public const int satellite = 2131427348;
			
			public const int scheduleLayout = 2131427533;
			
			public const int screen = 2131427385;
			
			public const int scroll = 2131427401;
			
			public const int scroll_view = 2131427730;
			
			public const int scrollIndicatorDown = 2131427434;
			
			public const int scrollIndicatorUp = 2131427430;
			
			public const int scrollView = 2131427431;
			
			public const int scrollable = 2131427408;
			
			public const int search_badge = 2131427455;
			
			public const int search_bar = 2131427454;
			
			public const int search_button = 2131427456;
			
			public const int search_close_btn = 2131427461;
			
			public const int search_edit_frame = 2131427457;
			
			public const int search_go_btn = 2131427463;
			
			public const int search_mag_icon = 2131427458;
			
			public const int search_plate = 2131427459;
			
			public const int search_src_text = 2131427460;
			
			public const int search_voice_btn = 2131427464;
			
			public const int securityLayout = 2131427532;
			
			public const int selectAllButton = 2131427603;
			
			public const int selectEventSpinner = 2131427526;
			
			public const int selectEventTitle = 2131427525;
			
			public const int select_dialog_listview = 2131427465;
			
			public const int separatorView = 2131427638;
			
			public const int SetPoint = 2131427699;
			
			public const int setTimeButton = 2131427642;
			
			public const int SettingsList = 2131427743;
			
			public const int shortcut = 2131427443;
			
			public const int showCustom = 2131427380;
			
			public const int showDevices = 2131427759;
			
			public const int showEvents = 2131427760;
			
			public const int showHome = 2131427381;
			
			public const int showTitle = 2131427382;
			
			public const int signalLayout = 2131427507;
			
			public const int SignUpButton = 2131427747;
			
			public const int siteLink = 2131427590;
			
			public const int smallLabel = 2131427509;
			
			public const int SmartPlugs = 2131427705;
			
			public const int SmartPlugsBannerButton = 2131427741;
			
			public const int SmartPlugsUnlock = 2131427706;
			
			public const int snackbar_action = 2131427516;
			
			public const int snackbar_text = 2131427515;
			
			public const int snap = 2131427402;
			
			public const int spacer = 2131427427;
			
			public const int splashLayout = 2131427646;
			
			public const int split_action_bar = 2131427336;
			
			public const int spread = 2131427410;
			
			public const int spread_inside = 2131427413;
			
			public const int src_atop = 2131427386;
			
			public const int src_in = 2131427387;
			
			public const int src_over = 2131427388;
			
			public const int ssidsTabs = 2131427720;
			
			public const int ssidsViewPager = 2131427719;
			
			public const int standard = 2131427353;
			
			public const int start = 2131427374;
			
			public const int startTimeEditText = 2131427640;
			
			public const int status_bar_latest_event_content = 2131427617;
			
			public const int step_content = 2131427487;
			
			public const int steps_scroll = 2131427485;
			
			public const int submenuarrow = 2131427445;
			
			public const int submit_area = 2131427462;
			
			public const int surfaceView = 2131427608;
			
			public const int surfaceView1 = 2131427477;
			
			public const int switch1 = 2131427558;
			
			public const int switch2 = 2131427557;
			
			public const int switch3 = 2131427559;
			
			public const int tabMode = 2131427377;
			
			public const int tabswitcher = 2131427762;
			
			public const int target_usage_title = 2131427731;
			
			public const int TargetUsages = 2131427736;
			
			public const int TargetUsageUnlock = 2131427737;
			
			public const int temperatureLayout = 2131427650;
			
			public const int termOffLayout = 2131427581;
			
			public const int termOffSetButton = 2131427583;
			
			public const int termOffText = 2131427582;
			
			public const int termOffValueText = 2131427584;
			
			public const int termOnLayout = 2131427577;
			
			public const int termOnSetButton = 2131427579;
			
			public const int termOnText = 2131427578;
			
			public const int termOnValueText = 2131427580;
			
			public const int termsAndConditionsCheckBox = 2131427492;
			
			public const int termsTextView = 2131427645;
			
			public const int terrain = 2131427349;
			
			public const int text = 2131427633;
			
			public const int text2 = 2131427631;
			
			public const int textInfo = 2131427637;
			
			public const int textSpacerNoButtons = 2131427433;
			
			public const int textSpacerNoTitle = 2131427432;
			
			public const int textView2 = 2131427478;
			
			public const int text_container = 2131427602;
			
			public const int text_input_password_toggle = 2131427522;
			
			public const int text_message_body = 2131427610;
			
			public const int text_message_name = 2131427609;
			
			public const int text_message_time = 2131427611;
			
			public const int textinput_counter = 2131427340;
			
			public const int textinput_error = 2131427341;
			
			public const int ThermostatDown = 2131427701;
			
			public const int ThermostatHistory = 2131427772;
			
			public const int ThermostatOfflineBanner = 2131427750;
			
			public const int ThermostatUnlock = 2131427702;
			
			public const int ThermostatUp = 2131427700;
			
			public const int time = 2131427623;
			
			public const int timeEditText = 2131427534;
			
			public const int TimeIntervals = 2131427770;
			
			public const int Tip = 2131427711;
			
			public const int TipsContainer = 2131427687;
			
			public const int title = 2131427425;
			
			public const int titleDividerNoCustom = 2131427440;
			
			public const int title_template = 2131427438;
			
			public const int toControllerButton = 2131427589;
			
			public const int toolbar = 2131427474;
			
			public const int top = 2131427375;
			
			public const int topPanel = 2131427437;
			
			public const int TotalPrice = 2131427728;
			
			public const int touch_outside = 2131427513;
			
			public const int transition_current_scene = 2131427338;
			
			public const int transition_scene_layoutid_cache = 2131427339;
			
			public const int UnitOfMeasures = 2131427771;
			
			public const int up = 2131427337;
			
			public const int UsageBannerButton = 2131427740;
			
			public const int UsageMeters = 2131427735;
			
			public const int UsagePlugs = 2131427739;
			
			public const int UsageProducers = 2131427738;
			
			public const int useLogo = 2131427383;
			
			public const int userNameEditText = 2131427607;
			
			public const int UserNameView = 2131427693;
			
			public const int vertical = 2131427359;
			
			public const int videoView = 2131427734;
			
			public const int viewPager = 2131427543;
			
			public const int viewPagerIndicator = 2131427542;
			
			public const int view_offset_helper = 2131427342;
			
			public const int visible = 2131427655;
			
			public const int voltageLayout = 2131427649;
			
			public const int WeatherIcon = 2131427773;
			
			public const int WeatherTemperature = 2131427697;
			
			public const int WeatherWidget = 2131427696;
			
			public const int WhiteListListView = 2131427715;
			
			public const int wide = 2131427354;
			
			public const int widgetRecycleView = 2131427587;
			
			public const int WifiStatus = 2131427708;
			
			public const int withText = 2131427397;
			
			public const int wrap = 2131427411;
			
			public const int wrap_content = 2131427390;
			
			public const int zoneScrollView = 2131427568;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			public const int abc_config_activityDefaultDur = 2131165185;
			
			public const int abc_config_activityShortDur = 2131165186;
			
			public const int app_bar_elevation_anim_duration = 2131165190;
			
			public const int bottom_sheet_slide_duration = 2131165191;
			
			public const int cancel_button_image_alpha = 2131165187;
			
			public const int design_snackbar_text_max_lines = 2131165189;
			
			public const int google_play_services_version = 2131165184;
			
			public const int hide_password_duration = 2131165192;
			
			public const int show_password_duration = 2131165193;
			
			public const int status_bar_notification_info_maxnum = 2131165188;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout {
			
			public const int abc_action_bar_title_item = 2130903040;
			
			public const int abc_action_bar_up_container = 2130903041;
			
			public const int abc_action_bar_view_list_nav_layout = 2130903042;
			
			public const int abc_action_menu_item_layout = 2130903043;
			
			public const int abc_action_menu_layout = 2130903044;
			
			public const int abc_action_mode_bar = 2130903045;
			
			public const int abc_action_mode_close_item_material = 2130903046;
			
			public const int abc_activity_chooser_view = 2130903047;
			
			public const int abc_activity_chooser_view_list_item = 2130903048;
			
			public const int abc_alert_dialog_button_bar_material = 2130903049;
			
			public const int abc_alert_dialog_material = 2130903050;
			
			public const int abc_alert_dialog_title_material = 2130903051;
			
			public const int abc_dialog_title_material = 2130903052;
			
			public const int abc_expanded_menu_layout = 2130903053;
			
			public const int abc_list_menu_item_checkbox = 2130903054;
			
			public const int abc_list_menu_item_icon = 2130903055;
			
			public const int abc_list_menu_item_layout = 2130903056;
			
			public const int abc_list_menu_item_radio = 2130903057;
			
			public const int abc_popup_menu_header_item_layout = 2130903058;
			
			public const int abc_popup_menu_item_layout = 2130903059;
			
			public const int abc_screen_content_include = 2130903060;
			
			public const int abc_screen_simple = 2130903061;
			
			public const int abc_screen_simple_overlay_action_mode = 2130903062;
			
			public const int abc_screen_toolbar = 2130903063;
			
			public const int abc_search_dropdown_item_icons_2line = 2130903064;
			
			public const int abc_search_view = 2130903065;
			
			public const int abc_select_dialog_material = 2130903066;
			
			public const int about = 2130903274;
			
			public const int access_point_item_layout = 2130903067;
			
			public const int action_item_layout = 2130903068;
			
			public const int activity_login = 2130903069;
			
			public const int activity_main = 2130903070;
			
			public const int activity_monitor = 2130903071;
			
			public const int activity_reset_password = 2130903072;
			
			public const int activity_sign_up = 2130903073;
			
			public const int activityfeed = 2130903299;
			
			public const int alarm_id_item_layout = 2130903074;
			
			public const int allowed_phone_item_layout = 2130903075;
			
			public const int boiler_item_layout = 2130903076;
			
			public const int camera_item_layout = 2130903077;
			
			public const int code_new_item_layout = 2130903078;
			
			public const int controller_item_layout = 2130903079;
			
			public const int controller_name_item_layout = 2130903080;
			
			public const int defence_area_item = 2130903081;
			
			public const int design_bottom_navigation_item = 2130903082;
			
			public const int design_bottom_sheet_dialog = 2130903083;
			
			public const int design_layout_snackbar = 2130903084;
			
			public const int design_layout_snackbar_include = 2130903085;
			
			public const int design_layout_tab_icon = 2130903086;
			
			public const int design_layout_tab_text = 2130903087;
			
			public const int design_menu_item_action_area = 2130903088;
			
			public const int design_navigation_item = 2130903089;
			
			public const int design_navigation_item_header = 2130903090;
			
			public const int design_navigation_item_separator = 2130903091;
			
			public const int design_navigation_item_subheader = 2130903092;
			
			public const int design_navigation_menu = 2130903093;
			
			public const int design_navigation_menu_item = 2130903094;
			
			public const int design_text_input_password_icon = 2130903095;
			
			public const int device_button_item_layout = 2130903096;
			
			public const int device_code_item_layout = 2130903097;
			
			public const int device_item_layout = 2130903098;
			
			public const int device_log_item_layout = 2130903099;
			
			public const int device_type_item_layout = 2130903100;
			
			public const int dialog_meteo_select_fragment = 2130903279;
			
			public const int electro_log_item_layout = 2130903101;
			
			public const int element_item_boiler = 2130903280;
			
			public const int element_item_electro = 2130903281;
			
			public const int element_item_meteo = 2130903282;
			
			public const int element_item_sensor = 2130903283;
			
			public const int element_item_undefined = 2130903284;
			
			public const int event_item_layout = 2130903102;
			
			public const int feedgroup = 2130903301;
			
			public const int feeditem = 2130903300;
			
			public const int fragment_action_add_info = 2130903103;
			
			public const int fragment_action_add_source = 2130903104;
			
			public const int fragment_action_add_target = 2130903105;
			
			public const int fragment_action_info = 2130903106;
			
			public const int fragment_actions = 2130903107;
			
			public const int fragment_activitiesview = 2130903298;
			
			public const int fragment_add_action = 2130903108;
			
			public const int fragment_add_camera = 2130903109;
			
			public const int fragment_add_controller = 2130903285;
			
			public const int fragment_add_room = 2130903110;
			
			public const int fragment_boiler = 2130903111;
			
			public const int fragment_boiler_history_info = 2130903112;
			
			public const int fragment_boiler_info = 2130903113;
			
			public const int fragment_boiler_schedule_info = 2130903114;
			
			public const int fragment_boilers = 2130903115;
			
			public const int fragment_camera_choose_connection = 2130903116;
			
			public const int fragment_camera_config_ap = 2130903117;
			
			public const int fragment_camera_config_ap_last_step = 2130903118;
			
			public const int fragment_camera_ethernet_connection = 2130903119;
			
			public const int fragment_camera_settings = 2130903120;
			
			public const int fragment_camera_settings_alarm = 2130903121;
			
			public const int fragment_camera_settings_alarm_accouts = 2130903122;
			
			public const int fragment_camera_settings_check_for_update = 2130903123;
			
			public const int fragment_camera_settings_device_info = 2130903124;
			
			public const int fragment_camera_settings_media = 2130903125;
			
			public const int fragment_camera_settings_networks = 2130903126;
			
			public const int fragment_camera_settings_safety = 2130903127;
			
			public const int fragment_camera_settings_sensors = 2130903128;
			
			public const int fragment_camera_settings_time = 2130903129;
			
			public const int fragment_camera_settings_video_recording = 2130903130;
			
			public const int fragment_camera_sound_wave = 2130903131;
			
			public const int fragment_camera_sound_wave_init = 2130903132;
			
			public const int fragment_camera_sound_wave_last_step = 2130903133;
			
			public const int fragment_cameras = 2130903134;
			
			public const int fragment_climate = 2130903135;
			
			public const int fragment_code_add_info = 2130903136;
			
			public const int fragment_code_scan = 2130903137;
			
			public const int fragment_code_select_command = 2130903138;
			
			public const int fragment_code_success_added = 2130903139;
			
			public const int fragment_controller = 2130903140;
			
			public const int fragment_controller_actions = 2130903141;
			
			public const int fragment_controller_add = 2130903142;
			
			public const int fragment_controller_choose_connection = 2130903143;
			
			public const int fragment_controller_config = 2130903144;
			
			public const int fragment_controller_config_prepare = 2130903145;
			
			public const int fragment_controller_devices = 2130903146;
			
			public const int fragment_controller_edit = 2130903147;
			
			public const int fragment_controller_events = 2130903148;
			
			public const int fragment_controller_info = 2130903149;
			
			public const int fragment_controller_selector = 2130903150;
			
			public const int fragment_controller_send_ussd = 2130903151;
			
			public const int fragment_controller_settings = 2130903152;
			
			public const int fragment_controller_settings_allowed_phones = 2130903153;
			
			public const int fragment_controllers = 2130903154;
			
			public const int fragment_create_room = 2130903155;
			
			public const int fragment_device_add = 2130903156;
			
			public const int fragment_device_boiler = 2130903157;
			
			public const int fragment_device_choose_add = 2130903158;
			
			public const int fragment_device_codes = 2130903159;
			
			public const int fragment_device_electro = 2130903160;
			
			public const int fragment_device_learn = 2130903161;
			
			public const int fragment_device_learn_by_step = 2130903162;
			
			public const int fragment_device_learn_by_step_dialog = 2130903286;
			
			public const int fragment_device_meteo_add_info = 2130903163;
			
			public const int fragment_device_scan_qr_code = 2130903164;
			
			public const int fragment_device_select_type = 2130903165;
			
			public const int fragment_device_update = 2130903166;
			
			public const int fragment_device_weather_station = 2130903167;
			
			public const int fragment_devices = 2130903168;
			
			public const int fragment_deviceselecttype_dialog = 2130903287;
			
			public const int fragment_events = 2130903169;
			
			public const int fragment_events_device = 2130903170;
			
			public const int fragment_events_electro = 2130903171;
			
			public const int fragment_events_meteo = 2130903172;
			
			public const int fragment_events_water = 2130903173;
			
			public const int fragment_home = 2130903174;
			
			public const int fragment_local_controllers = 2130903175;
			
			public const int fragment_location_settings = 2130903176;
			
			public const int fragment_login = 2130903177;
			
			public const int fragment_login_camera_server = 2130903178;
			
			public const int fragment_login_social = 2130903179;
			
			public const int fragment_login_social_dialog = 2130903288;
			
			public const int fragment_message_info = 2130903180;
			
			public const int fragment_message_new = 2130903181;
			
			public const int fragment_messages = 2130903182;
			
			public const int fragment_meteo_select = 2130903183;
			
			public const int fragment_modify_npc_password = 2130903184;
			
			public const int fragment_modify_visitor_password = 2130903185;
			
			public const int fragment_navigation = 2130903186;
			
			public const int fragment_navigation_header = 2130903187;
			
			public const int fragment_repetion_select = 2130903188;
			
			public const int fragment_repetition_select_dialog = 2130903289;
			
			public const int fragment_room_info = 2130903189;
			
			public const int fragment_rooms = 2130903190;
			
			public const int fragment_select_value = 2130903191;
			
			public const int fragment_settings = 2130903192;
			
			public const int fragment_settingschangeemail = 2130903290;
			
			public const int fragment_settingschangepassword = 2130903291;
			
			public const int fragment_settingsprofile = 2130903292;
			
			public const int fragment_user_change_email = 2130903193;
			
			public const int fragment_user_change_password = 2130903194;
			
			public const int fragment_user_profile = 2130903195;
			
			public const int fragment_user_registration = 2130903196;
			
			public const int fragment_view_camera = 2130903197;
			
			public const int fragment_view_chart = 2130903302;
			
			public const int graph_item_layout = 2130903198;
			
			public const int history_item_layout = 2130903199;
			
			public const int internetcontrol = 2130903253;
			
			public const int item_blockedclient = 2130903259;
			
			public const int item_message_my_info = 2130903293;
			
			public const int item_message_other_info = 2130903294;
			
			public const int item_modemadvicecategory = 2130903258;
			
			public const int item_modemclient = 2130903260;
			
			public const int item_modemssidclient = 2130903265;
			
			public const int item_orderline = 2130903262;
			
			public const int item_product = 2130903250;
			
			public const int item_productgroup = 2130903261;
			
			public const int item_radio = 2130903200;
			
			public const int item_setting = 2130903273;
			
			public const int item_smartplug = 2130903251;
			
			public const int item_targetusage = 2130903268;
			
			public const int item_usagetile = 2130903267;
			
			public const int layout_loading_refresh = 2130903201;
			
			public const int layout_show_camera = 2130903295;
			
			public const int LiveUsageHistoryView = 2130903303;
			
			public const int local_controller_item_layout = 2130903202;
			
			public const int message_come_layout = 2130903203;
			
			public const int message_item_layout = 2130903204;
			
			public const int message_send_layout = 2130903205;
			
			public const int message_theme_item_layout = 2130903206;
			
			public const int meteo_item_layout = 2130903207;
			
			public const int meteo_log_item_layout = 2130903208;
			
			public const int ModemAdvicesView = 2130903252;
			
			public const int modemssid = 2130903264;
			
			public const int ModemSsidsView = 2130903263;
			
			public const int notification_action = 2130903209;
			
			public const int notification_action_tombstone = 2130903210;
			
			public const int notification_media_action = 2130903211;
			
			public const int notification_media_cancel_action = 2130903212;
			
			public const int notification_template_big_media = 2130903213;
			
			public const int notification_template_big_media_custom = 2130903214;
			
			public const int notification_template_big_media_narrow = 2130903215;
			
			public const int notification_template_big_media_narrow_custom = 2130903216;
			
			public const int notification_template_custom_big = 2130903217;
			
			public const int notification_template_icon_group = 2130903218;
			
			public const int notification_template_lines_media = 2130903219;
			
			public const int notification_template_media = 2130903220;
			
			public const int notification_template_media_custom = 2130903221;
			
			public const int notification_template_part_chronometer = 2130903222;
			
			public const int notification_template_part_time = 2130903223;
			
			public const int offline_layout = 2130903224;
			
			public const int orderconfirmation = 2130903257;
			
			public const int page_account = 2130903246;
			
			public const int page_accountinfo = 2130903276;
			
			public const int page_activation = 2130903277;
			
			public const int page_modemclients = 2130903254;
			
			public const int productdetail = 2130903256;
			
			public const int productgroup = 2130903255;
			
			public const int repetition_layout = 2130903225;
			
			public const int room_item_layout = 2130903226;
			
			public const int schedule_day_layout = 2130903227;
			
			public const int select_dialog_item_material = 2130903228;
			
			public const int select_dialog_multichoice_material = 2130903229;
			
			public const int select_dialog_singlechoice_material = 2130903230;
			
			public const int selector_items_layout = 2130903231;
			
			public const int selectorwithclock_dialog = 2130903296;
			
			public const int settings = 2130903275;
			
			public const int settings_view = 2130903271;
			
			public const int sign_up_first_step_layout = 2130903232;
			
			public const int sign_up_second_step_layout = 2130903233;
			
			public const int SplashScreen = 2130903234;
			
			public const int support_simple_spinner_dropdown_item = 2130903235;
			
			public const int testdialog_layout = 2130903297;
			
			public const int unknown_code_name_item_layout = 2130903236;
			
			public const int view_devices = 2130903269;
			
			public const int view_home = 2130903247;
			
			public const int view_login = 2130903248;
			
			public const int view_more = 2130903272;
			
			public const int view_product = 2130903278;
			
			public const int view_splash = 2130903249;
			
			public const int view_usage = 2130903266;
			
			public const int view_usage_history = 2130903304;
			
			public const int view_version = 2130903270;
			
			public const int widget_boiler_layout = 2130903237;
			
			public const int widget_device_layout = 2130903238;
			
			public const int widget_device_sensor_layout = 2130903239;
			
			public const int widget_electro_layout = 2130903240;
			
			public const int widget_item_layout = 2130903241;
			
			public const int widget_meteo_layout = 2130903242;
			
			public const int wifi_settings_item_layout = 2130903243;
			
			public const int zxingscanneractivitylayout = 2130903244;
			
			public const int zxingscannerfragmentlayout = 2130903245;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			public const int context_menu = 2131623946;
			
			public const int controller_edit_menu = 2131623936;
			
			public const int controller_item_menu = 2131623937;
			
			public const int controller_local_menu = 2131623938;
			
			public const int controller_menu = 2131623939;
			
			public const int device_menu = 2131623940;
			
			public const int devices_menu = 2131623944;
			
			public const int home_menu = 2131623941;
			
			public const int home_popup_menu = 2131623945;
			
			public const int language_menu = 2131623942;
			
			public const int navigation_drawer = 2131623943;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class Raw {
			
			public const int gtm_default_container = 2131034112;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public class String {
			
			public const int ApplicationName = 2131230780;
			
			public const int Hello = 2131230779;
			
			public const int LoginString = 2131230786;
			
			public const int PasswordString = 2131230787;
			
			public const int abc_action_bar_home_description = 2131230737;
			
			public const int abc_action_bar_home_description_format = 2131230738;
			
			public const int abc_action_bar_home_subtitle_description_format = 2131230739;
			
			public const int abc_action_bar_up_description = 2131230740;
			
			public const int abc_action_menu_overflow_description = 2131230741;
			
			public const int abc_action_mode_done = 2131230742;
			
			public const int abc_activity_chooser_view_see_all = 2131230743;
			
			public const int abc_activitychooserview_choose_application = 2131230744;
			
			public const int abc_capital_off = 2131230745;
			
			public const int abc_capital_on = 2131230746;
			
			public const int abc_font_family_body_1_material = 2131230758;
			
			public const int abc_font_family_body_2_material = 2131230759;
			
			public const int abc_font_family_button_material = 2131230760;
			
			public const int abc_font_family_caption_material = 2131230761;
			
			public const int abc_font_family_display_1_material = 2131230762;
			
			public const int abc_font_family_display_2_material = 2131230763;
			
			public const int abc_font_family_display_3_material = 2131230764;
			
			public const int abc_font_family_display_4_material = 2131230765;
			
			public const int abc_font_family_headline_material = 2131230766;
			
			public const int abc_font_family_menu_material = 2131230767;
			
			public const int abc_font_family_subhead_material = 2131230768;
			
			public const int abc_font_family_title_material = 2131230769;
			
			public const int abc_search_hint = 2131230747;
			
			public const int abc_searchview_description_clear = 2131230748;
			
			public const int abc_searchview_description_query = 2131230749;
			
			public const int abc_searchview_description_search = 2131230750;
			
			public const int abc_searchview_description_submit = 2131230751;
			
			public const int abc_searchview_description_voice = 2131230752;
			
			public const int abc_shareactionprovider_share_with = 2131230753;
			
			public const int abc_shareactionprovider_share_with_application = 2131230754;
			
			public const int abc_toolbar_collapse_description = 2131230755;
			
			public const int app_name = 2131230778;
			
			public const int appbar_scrolling_view_behavior = 2131230770;
			
			public const int bottom_sheet_behavior = 2131230771;
			
			public const int character_counter_pattern = 2131230772;
			
			public const int common_google_play_services_enable_button = 2131230721;
			
			public const int common_google_play_services_enable_text = 2131230722;
			
			public const int common_google_play_services_enable_title = 2131230723;
			
			public const int common_google_play_services_install_button = 2131230724;
			
			public const int common_google_play_services_install_text = 2131230725;
			
			public const int common_google_play_services_install_title = 2131230726;
			
			public const int common_google_play_services_notification_ticker = 2131230727;
			
			public const int common_google_play_services_unknown_issue = 2131230720;
			
			public const int common_google_play_services_unsupported_text = 2131230728;
			
			public const int common_google_play_services_update_button = 2131230729;
			
			public const int common_google_play_services_update_text = 2131230730;
			
			public const int common_google_play_services_update_title = 2131230731;
			
			public const int common_google_play_services_updating_text = 2131230732;
			
			public const int common_google_play_services_wear_update_text = 2131230733;
			
			public const int common_open_on_phone = 2131230734;
			
			public const int common_signin_button_text = 2131230735;
			
			public const int common_signin_button_text_long = 2131230736;
			
			public const int drawer_close = 2131230785;
			
			public const int drawer_open = 2131230784;
			
			public const int fab_scroll_shrink_grow_autohide_behavior = 2131230782;
			
			public const int home_setting_live_usage = 2131230788;
			
			public const int home_setting_smartplugs = 2131230789;
			
			public const int home_setting_thermostat = 2131230790;
			
			public const int home_setting_weather = 2131230791;
			
			public const int home_setting_wifi = 2131230792;
			
			public const int home_settings_title = 2131230793;
			
			public const int library_name = 2131230781;
			
			public const int password_toggle_content_description = 2131230773;
			
			public const int path_password_eye = 2131230774;
			
			public const int path_password_eye_mask_strike_through = 2131230775;
			
			public const int path_password_eye_mask_visible = 2131230776;
			
			public const int path_password_strike_through = 2131230777;
			
			public const int search_menu_title = 2131230756;
			
			public const int status_bar_notification_info_overflow = 2131230757;
			
			public const int view_scroll_translation_autohide_behavior = 2131230783;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		public class Xml {
			
			public const int settingspreferences = 2131099648;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
		
	}
}
#pragma warning restore 1591
