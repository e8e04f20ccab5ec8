namespace BriroRo.Droid {
	
	
	/// <summary>
	///  Wrapper-Klasse, in der erzeugte Ressourcen-IDs enthalten sind
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.1.0.11")]
	public partial class Resource {
		
		public class Drawable {
			
			// aapt resource value: 0x7f080006
			public const int abc_ab_share_pack_mtrl_alpha = 2131165190;
			
			// aapt resource value: 0x7f080007
			public const int abc_action_bar_item_background_material = 2131165191;
			
			// aapt resource value: 0x7f080008
			public const int abc_btn_borderless_material = 2131165192;
			
			// aapt resource value: 0x7f080009
			public const int abc_btn_check_material = 2131165193;
			
			// aapt resource value: 0x7f08000a
			public const int abc_btn_check_material_anim = 2131165194;
			
			// aapt resource value: 0x7f08000b
			public const int abc_btn_check_to_on_mtrl_000 = 2131165195;
			
			// aapt resource value: 0x7f08000c
			public const int abc_btn_check_to_on_mtrl_015 = 2131165196;
			
			// aapt resource value: 0x7f08000d
			public const int abc_btn_colored_material = 2131165197;
			
			// aapt resource value: 0x7f08000e
			public const int abc_btn_default_mtrl_shape = 2131165198;
			
			// aapt resource value: 0x7f08000f
			public const int abc_btn_radio_material = 2131165199;
			
			// aapt resource value: 0x7f080010
			public const int abc_btn_radio_material_anim = 2131165200;
			
			// aapt resource value: 0x7f080011
			public const int abc_btn_radio_to_on_mtrl_000 = 2131165201;
			
			// aapt resource value: 0x7f080012
			public const int abc_btn_radio_to_on_mtrl_015 = 2131165202;
			
			// aapt resource value: 0x7f080013
			public const int abc_btn_switch_to_on_mtrl_00001 = 2131165203;
			
			// aapt resource value: 0x7f080014
			public const int abc_btn_switch_to_on_mtrl_00012 = 2131165204;
			
			// aapt resource value: 0x7f080015
			public const int abc_cab_background_internal_bg = 2131165205;
			
			// aapt resource value: 0x7f080016
			public const int abc_cab_background_top_material = 2131165206;
			
			// aapt resource value: 0x7f080017
			public const int abc_cab_background_top_mtrl_alpha = 2131165207;
			
			// aapt resource value: 0x7f080018
			public const int abc_control_background_material = 2131165208;
			
			// aapt resource value: 0x7f080019
			public const int abc_dialog_material_background = 2131165209;
			
			// aapt resource value: 0x7f08001a
			public const int abc_edit_text_material = 2131165210;
			
			// aapt resource value: 0x7f08001b
			public const int abc_ic_ab_back_material = 2131165211;
			
			// aapt resource value: 0x7f08001c
			public const int abc_ic_arrow_drop_right_black_24dp = 2131165212;
			
			// aapt resource value: 0x7f08001d
			public const int abc_ic_clear_material = 2131165213;
			
			// aapt resource value: 0x7f08001e
			public const int abc_ic_commit_search_api_mtrl_alpha = 2131165214;
			
			// aapt resource value: 0x7f08001f
			public const int abc_ic_go_search_api_material = 2131165215;
			
			// aapt resource value: 0x7f080020
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2131165216;
			
			// aapt resource value: 0x7f080021
			public const int abc_ic_menu_cut_mtrl_alpha = 2131165217;
			
			// aapt resource value: 0x7f080022
			public const int abc_ic_menu_overflow_material = 2131165218;
			
			// aapt resource value: 0x7f080023
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2131165219;
			
			// aapt resource value: 0x7f080024
			public const int abc_ic_menu_selectall_mtrl_alpha = 2131165220;
			
			// aapt resource value: 0x7f080025
			public const int abc_ic_menu_share_mtrl_alpha = 2131165221;
			
			// aapt resource value: 0x7f080026
			public const int abc_ic_search_api_material = 2131165222;
			
			// aapt resource value: 0x7f080027
			public const int abc_ic_voice_search_api_material = 2131165223;
			
			// aapt resource value: 0x7f080028
			public const int abc_item_background_holo_dark = 2131165224;
			
			// aapt resource value: 0x7f080029
			public const int abc_item_background_holo_light = 2131165225;
			
			// aapt resource value: 0x7f08002a
			public const int abc_list_divider_material = 2131165226;
			
			// aapt resource value: 0x7f08002b
			public const int abc_list_divider_mtrl_alpha = 2131165227;
			
			// aapt resource value: 0x7f08002c
			public const int abc_list_focused_holo = 2131165228;
			
			// aapt resource value: 0x7f08002d
			public const int abc_list_longpressed_holo = 2131165229;
			
			// aapt resource value: 0x7f08002e
			public const int abc_list_pressed_holo_dark = 2131165230;
			
			// aapt resource value: 0x7f08002f
			public const int abc_list_pressed_holo_light = 2131165231;
			
			// aapt resource value: 0x7f080030
			public const int abc_list_selector_background_transition_holo_dark = 2131165232;
			
			// aapt resource value: 0x7f080031
			public const int abc_list_selector_background_transition_holo_light = 2131165233;
			
			// aapt resource value: 0x7f080032
			public const int abc_list_selector_disabled_holo_dark = 2131165234;
			
			// aapt resource value: 0x7f080033
			public const int abc_list_selector_disabled_holo_light = 2131165235;
			
			// aapt resource value: 0x7f080034
			public const int abc_list_selector_holo_dark = 2131165236;
			
			// aapt resource value: 0x7f080035
			public const int abc_list_selector_holo_light = 2131165237;
			
			// aapt resource value: 0x7f080036
			public const int abc_menu_hardkey_panel_mtrl_mult = 2131165238;
			
			// aapt resource value: 0x7f080037
			public const int abc_popup_background_mtrl_mult = 2131165239;
			
			// aapt resource value: 0x7f080038
			public const int abc_ratingbar_indicator_material = 2131165240;
			
			// aapt resource value: 0x7f080039
			public const int abc_ratingbar_material = 2131165241;
			
			// aapt resource value: 0x7f08003a
			public const int abc_ratingbar_small_material = 2131165242;
			
			// aapt resource value: 0x7f08003b
			public const int abc_scrubber_control_off_mtrl_alpha = 2131165243;
			
			// aapt resource value: 0x7f08003c
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131165244;
			
			// aapt resource value: 0x7f08003d
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131165245;
			
			// aapt resource value: 0x7f08003e
			public const int abc_scrubber_primary_mtrl_alpha = 2131165246;
			
			// aapt resource value: 0x7f08003f
			public const int abc_scrubber_track_mtrl_alpha = 2131165247;
			
			// aapt resource value: 0x7f080040
			public const int abc_seekbar_thumb_material = 2131165248;
			
			// aapt resource value: 0x7f080041
			public const int abc_seekbar_tick_mark_material = 2131165249;
			
			// aapt resource value: 0x7f080042
			public const int abc_seekbar_track_material = 2131165250;
			
			// aapt resource value: 0x7f080043
			public const int abc_spinner_mtrl_am_alpha = 2131165251;
			
			// aapt resource value: 0x7f080044
			public const int abc_spinner_textfield_background_material = 2131165252;
			
			// aapt resource value: 0x7f080045
			public const int abc_star_black_48dp = 2131165253;
			
			// aapt resource value: 0x7f080046
			public const int abc_star_half_black_48dp = 2131165254;
			
			// aapt resource value: 0x7f080047
			public const int abc_switch_thumb_material = 2131165255;
			
			// aapt resource value: 0x7f080048
			public const int abc_switch_track_mtrl_alpha = 2131165256;
			
			// aapt resource value: 0x7f080049
			public const int abc_tab_indicator_material = 2131165257;
			
			// aapt resource value: 0x7f08004a
			public const int abc_tab_indicator_mtrl_alpha = 2131165258;
			
			// aapt resource value: 0x7f08004f
			public const int abc_textfield_activated_mtrl_alpha = 2131165263;
			
			// aapt resource value: 0x7f080050
			public const int abc_textfield_default_mtrl_alpha = 2131165264;
			
			// aapt resource value: 0x7f080051
			public const int abc_textfield_search_activated_mtrl_alpha = 2131165265;
			
			// aapt resource value: 0x7f080052
			public const int abc_textfield_search_default_mtrl_alpha = 2131165266;
			
			// aapt resource value: 0x7f080053
			public const int abc_textfield_search_material = 2131165267;
			
			// aapt resource value: 0x7f08004b
			public const int abc_text_cursor_material = 2131165259;
			
			// aapt resource value: 0x7f08004c
			public const int abc_text_select_handle_left_mtrl = 2131165260;
			
			// aapt resource value: 0x7f08004d
			public const int abc_text_select_handle_middle_mtrl = 2131165261;
			
			// aapt resource value: 0x7f08004e
			public const int abc_text_select_handle_right_mtrl = 2131165262;
			
			// aapt resource value: 0x7f080054
			public const int abc_vector_test = 2131165268;
			
			// aapt resource value: 0x7f080055
			public const int Aepfel = 2131165269;
			
			// aapt resource value: 0x7f080056
			public const int amu_bubble_mask = 2131165270;
			
			// aapt resource value: 0x7f080057
			public const int amu_bubble_shadow = 2131165271;
			
			// aapt resource value: 0x7f080058
			public const int Antimaterie = 2131165272;
			
			// aapt resource value: 0x7f080059
			public const int AppIcon_Foreground = 2131165273;
			
			// aapt resource value: 0x7f08005a
			public const int avd_hide_password = 2131165274;
			
			// aapt resource value: 0x7f08005b
			public const int avd_show_password = 2131165275;
			
			// aapt resource value: 0x7f08005c
			public const int BelgienAlle = 2131165276;
			
			// aapt resource value: 0x7f08005d
			public const int BelgienDetailAntwerpen = 2131165277;
			
			// aapt resource value: 0x7f08005e
			public const int BelgienDetailBruessel = 2131165278;
			
			// aapt resource value: 0x7f08005f
			public const int BelgienDetailGent = 2131165279;
			
			// aapt resource value: 0x7f080060
			public const int Benzin = 2131165280;
			
			// aapt resource value: 0x7f080061
			public const int Blaue_Plakette_dunkel_6_2018 = 2131165281;
			
			// aapt resource value: 0x7f080062
			public const int Border = 2131165282;
			
			// aapt resource value: 0x7f080063
			public const int btn_checkbox_checked_mtrl = 2131165283;
			
			// aapt resource value: 0x7f080064
			public const int btn_checkbox_checked_to_unchecked_mtrl_animation = 2131165284;
			
			// aapt resource value: 0x7f080065
			public const int btn_checkbox_unchecked_mtrl = 2131165285;
			
			// aapt resource value: 0x7f080066
			public const int btn_checkbox_unchecked_to_checked_mtrl_animation = 2131165286;
			
			// aapt resource value: 0x7f080067
			public const int btn_radio_off_mtrl = 2131165287;
			
			// aapt resource value: 0x7f080068
			public const int btn_radio_off_to_on_mtrl_animation = 2131165288;
			
			// aapt resource value: 0x7f080069
			public const int btn_radio_on_mtrl = 2131165289;
			
			// aapt resource value: 0x7f08006a
			public const int btn_radio_on_to_off_mtrl_animation = 2131165290;
			
			// aapt resource value: 0x7f08006b
			public const int ButtonGrau = 2131165291;
			
			// aapt resource value: 0x7f08006c
			public const int ButtonPrimary = 2131165292;
			
			// aapt resource value: 0x7f08006d
			public const int ButtonPrimaryDisabled = 2131165293;
			
			// aapt resource value: 0x7f08006e
			public const int ButtonPrimaryEnabled = 2131165294;
			
			// aapt resource value: 0x7f08006f
			public const int ButtonSecondary = 2131165295;
			
			// aapt resource value: 0x7f080070
			public const int CA_1_violett_1000px = 2131165296;
			
			// aapt resource value: 0x7f080071
			public const int CA_2_gelb_1000px = 2131165297;
			
			// aapt resource value: 0x7f080072
			public const int CA_3_orange_1000px = 2131165298;
			
			// aapt resource value: 0x7f080073
			public const int CA_4_braun_1000px = 2131165299;
			
			// aapt resource value: 0x7f080074
			public const int CA_5_grau_1000px = 2131165300;
			
			// aapt resource value: 0x7f080075
			public const int CA_Collage_1000px = 2131165301;
			
			// aapt resource value: 0x7f080076
			public const int CA_E_gruen_1000px = 2131165302;
			
			// aapt resource value: 0x7f080077
			public const int CA_keine_1000px = 2131165303;
			
			// aapt resource value: 0x7f080078
			public const int Circle = 2131165304;
			
			// aapt resource value: 0x7f080079
			public const int CircleGreen = 2131165305;
			
			// aapt resource value: 0x7f08007a
			public const int common_full_open_on_phone = 2131165306;
			
			// aapt resource value: 0x7f08007b
			public const int common_google_signin_btn_icon_dark = 2131165307;
			
			// aapt resource value: 0x7f08007c
			public const int common_google_signin_btn_icon_dark_focused = 2131165308;
			
			// aapt resource value: 0x7f08007d
			public const int common_google_signin_btn_icon_dark_normal = 2131165309;
			
			// aapt resource value: 0x7f08007e
			public const int common_google_signin_btn_icon_dark_normal_background = 2131165310;
			
			// aapt resource value: 0x7f08007f
			public const int common_google_signin_btn_icon_disabled = 2131165311;
			
			// aapt resource value: 0x7f080080
			public const int common_google_signin_btn_icon_light = 2131165312;
			
			// aapt resource value: 0x7f080081
			public const int common_google_signin_btn_icon_light_focused = 2131165313;
			
			// aapt resource value: 0x7f080082
			public const int common_google_signin_btn_icon_light_normal = 2131165314;
			
			// aapt resource value: 0x7f080083
			public const int common_google_signin_btn_icon_light_normal_background = 2131165315;
			
			// aapt resource value: 0x7f080084
			public const int common_google_signin_btn_text_dark = 2131165316;
			
			// aapt resource value: 0x7f080085
			public const int common_google_signin_btn_text_dark_focused = 2131165317;
			
			// aapt resource value: 0x7f080086
			public const int common_google_signin_btn_text_dark_normal = 2131165318;
			
			// aapt resource value: 0x7f080087
			public const int common_google_signin_btn_text_dark_normal_background = 2131165319;
			
			// aapt resource value: 0x7f080088
			public const int common_google_signin_btn_text_disabled = 2131165320;
			
			// aapt resource value: 0x7f080089
			public const int common_google_signin_btn_text_light = 2131165321;
			
			// aapt resource value: 0x7f08008a
			public const int common_google_signin_btn_text_light_focused = 2131165322;
			
			// aapt resource value: 0x7f08008b
			public const int common_google_signin_btn_text_light_normal = 2131165323;
			
			// aapt resource value: 0x7f08008c
			public const int common_google_signin_btn_text_light_normal_background = 2131165324;
			
			// aapt resource value: 0x7f08008d
			public const int DaenemarkAlle = 2131165325;
			
			// aapt resource value: 0x7f08008e
			public const int DaenemarkDetailAalborg = 2131165326;
			
			// aapt resource value: 0x7f08008f
			public const int DaenemarkDetailAarhus = 2131165327;
			
			// aapt resource value: 0x7f080090
			public const int DaenemarkDetailKopenhagen = 2131165328;
			
			// aapt resource value: 0x7f080091
			public const int DaenemarkDetailOdense = 2131165329;
			
			// aapt resource value: 0x7f080092
			public const int design_fab_background = 2131165330;
			
			// aapt resource value: 0x7f080093
			public const int design_ic_visibility = 2131165331;
			
			// aapt resource value: 0x7f080094
			public const int design_ic_visibility_off = 2131165332;
			
			// aapt resource value: 0x7f080095
			public const int design_password_eye = 2131165333;
			
			// aapt resource value: 0x7f080096
			public const int design_snackbar_background = 2131165334;
			
			// aapt resource value: 0x7f080097
			public const int DeutschlandAlle = 2131165335;
			
			// aapt resource value: 0x7f080098
			public const int DeutschlandDetailAachen = 2131165336;
			
			// aapt resource value: 0x7f080099
			public const int DeutschlandDetailAugsburg = 2131165337;
			
			// aapt resource value: 0x7f08009a
			public const int DeutschlandDetailBalingen = 2131165338;
			
			// aapt resource value: 0x7f08009b
			public const int DeutschlandDetailBerlin = 2131165339;
			
			// aapt resource value: 0x7f08009c
			public const int DeutschlandDetailBerlinNOxBlau = 2131165340;
			
			// aapt resource value: 0x7f08009d
			public const int DeutschlandDetailBonn = 2131165341;
			
			// aapt resource value: 0x7f08009e
			public const int DeutschlandDetailBremen = 2131165342;
			
			// aapt resource value: 0x7f08009f
			public const int DeutschlandDetailDarmstadt = 2131165343;
			
			// aapt resource value: 0x7f0800a0
			public const int DeutschlandDetailDarmstadtBlauHeinrichstrasse = 2131165344;
			
			// aapt resource value: 0x7f0800a1
			public const int DeutschlandDetailDarmstadtBlauHuegelstrasse = 2131165345;
			
			// aapt resource value: 0x7f0800a2
			public const int DeutschlandDetailDinslaken = 2131165346;
			
			// aapt resource value: 0x7f0800a3
			public const int DeutschlandDetailDortmundUmweltspurNOxBlau = 2131165347;
			
			// aapt resource value: 0x7f0800a4
			public const int DeutschlandDetailDuesseldorf = 2131165348;
			
			// aapt resource value: 0x7f0800a5
			public const int DeutschlandDetailDuesseldorfUmweltspurenBlau = 2131165349;
			
			// aapt resource value: 0x7f0800a6
			public const int DeutschlandDetailErfurt = 2131165350;
			
			// aapt resource value: 0x7f0800a7
			public const int DeutschlandDetailEschweiler = 2131165351;
			
			// aapt resource value: 0x7f0800a8
			public const int DeutschlandDetailEssenNOx = 2131165352;
			
			// aapt resource value: 0x7f0800a9
			public const int DeutschlandDetailFrankfurt = 2131165353;
			
			// aapt resource value: 0x7f0800aa
			public const int DeutschlandDetailFreiburgImBreisgau = 2131165354;
			
			// aapt resource value: 0x7f0800ab
			public const int DeutschlandDetailHagen = 2131165355;
			
			// aapt resource value: 0x7f0800ac
			public const int DeutschlandDetailHalle = 2131165356;
			
			// aapt resource value: 0x7f0800ad
			public const int DeutschlandDetailHamburgMaxBrauerAlleeBlau = 2131165357;
			
			// aapt resource value: 0x7f0800ae
			public const int DeutschlandDetailHamburgStresemannstrasseBlau = 2131165358;
			
			// aapt resource value: 0x7f0800af
			public const int DeutschlandDetailHannover = 2131165359;
			
			// aapt resource value: 0x7f0800b0
			public const int DeutschlandDetailHeidelberg = 2131165360;
			
			// aapt resource value: 0x7f0800b1
			public const int DeutschlandDetailHeidenheim = 2131165361;
			
			// aapt resource value: 0x7f0800b2
			public const int DeutschlandDetailHeilbronn = 2131165362;
			
			// aapt resource value: 0x7f0800b3
			public const int DeutschlandDetailHerrenberg = 2131165363;
			
			// aapt resource value: 0x7f0800b4
			public const int DeutschlandDetailIlsfeld = 2131165364;
			
			// aapt resource value: 0x7f0800b5
			public const int DeutschlandDetailKarlsruhe = 2131165365;
			
			// aapt resource value: 0x7f0800b6
			public const int DeutschlandDetailKoeln = 2131165366;
			
			// aapt resource value: 0x7f0800b7
			public const int DeutschlandDetailKrefeld = 2131165367;
			
			// aapt resource value: 0x7f0800b8
			public const int DeutschlandDetailLangenfeld = 2131165368;
			
			// aapt resource value: 0x7f0800b9
			public const int DeutschlandDetailLeipzig = 2131165369;
			
			// aapt resource value: 0x7f0800ba
			public const int DeutschlandDetailLeonbergHemmingenUmgebung = 2131165370;
			
			// aapt resource value: 0x7f0800bb
			public const int DeutschlandDetailLimburg = 2131165371;
			
			// aapt resource value: 0x7f0800bc
			public const int DeutschlandDetailLudwigsburgUmgebung = 2131165372;
			
			// aapt resource value: 0x7f0800bd
			public const int DeutschlandDetailMagdeburg = 2131165373;
			
			// aapt resource value: 0x7f0800be
			public const int DeutschlandDetailMainz = 2131165374;
			
			// aapt resource value: 0x7f0800bf
			public const int DeutschlandDetailMainzNOx = 2131165375;
			
			// aapt resource value: 0x7f0800c0
			public const int DeutschlandDetailMainzUmweltspur = 2131165376;
			
			// aapt resource value: 0x7f0800c1
			public const int DeutschlandDetailMannheim = 2131165377;
			
			// aapt resource value: 0x7f0800c2
			public const int DeutschlandDetailMarburg = 2131165378;
			
			// aapt resource value: 0x7f0800c3
			public const int DeutschlandDetailMoenchengladbach = 2131165379;
			
			// aapt resource value: 0x7f0800c4
			public const int DeutschlandDetailMuehlacker = 2131165380;
			
			// aapt resource value: 0x7f0800c5
			public const int DeutschlandDetailMuenchen = 2131165381;
			
			// aapt resource value: 0x7f0800c6
			public const int DeutschlandDetailMuenster = 2131165382;
			
			// aapt resource value: 0x7f0800c7
			public const int DeutschlandDetailNeuss = 2131165383;
			
			// aapt resource value: 0x7f0800c8
			public const int DeutschlandDetailNeuUlm = 2131165384;
			
			// aapt resource value: 0x7f0800c9
			public const int DeutschlandDetailOffenbach = 2131165385;
			
			// aapt resource value: 0x7f0800ca
			public const int DeutschlandDetailOsnabrueck = 2131165386;
			
			// aapt resource value: 0x7f0800cb
			public const int DeutschlandDetailOverath = 2131165387;
			
			// aapt resource value: 0x7f0800cc
			public const int DeutschlandDetailPfinztal = 2131165388;
			
			// aapt resource value: 0x7f0800cd
			public const int DeutschlandDetailPforzheim = 2131165389;
			
			// aapt resource value: 0x7f0800ce
			public const int DeutschlandDetailRegensburg = 2131165390;
			
			// aapt resource value: 0x7f0800cf
			public const int DeutschlandDetailRemscheid = 2131165391;
			
			// aapt resource value: 0x7f0800d0
			public const int DeutschlandDetailReutlingen = 2131165392;
			
			// aapt resource value: 0x7f0800d1
			public const int DeutschlandDetailRuhrgebiet = 2131165393;
			
			// aapt resource value: 0x7f0800d2
			public const int DeutschlandDetailSchramberg = 2131165394;
			
			// aapt resource value: 0x7f0800d3
			public const int DeutschlandDetailSchwaebischGmuend = 2131165395;
			
			// aapt resource value: 0x7f0800d4
			public const int DeutschlandDetailSiegen = 2131165396;
			
			// aapt resource value: 0x7f0800d5
			public const int DeutschlandDetailStuttgart = 2131165397;
			
			// aapt resource value: 0x7f0800d6
			public const int DeutschlandDetailStuttgartEuro5NOxBlauV2 = 2131165398;
			
			// aapt resource value: 0x7f0800d7
			public const int DeutschlandDetailStuttgartNOxBlau = 2131165399;
			
			// aapt resource value: 0x7f0800d8
			public const int DeutschlandDetailTuebingen = 2131165400;
			
			// aapt resource value: 0x7f0800d9
			public const int DeutschlandDetailUlm = 2131165401;
			
			// aapt resource value: 0x7f0800da
			public const int DeutschlandDetailUrbach = 2131165402;
			
			// aapt resource value: 0x7f0800db
			public const int DeutschlandDetailWendlingen = 2131165403;
			
			// aapt resource value: 0x7f0800dc
			public const int DeutschlandDetailWiesbaden = 2131165404;
			
			// aapt resource value: 0x7f0800dd
			public const int DeutschlandDetailWiesbadenUmweltspurRing1 = 2131165405;
			
			// aapt resource value: 0x7f0800de
			public const int DeutschlandDetailWuppertal = 2131165406;
			
			// aapt resource value: 0x7f0800df
			public const int Diesel = 2131165407;
			
			// aapt resource value: 0x7f0800e0
			public const int DreiRadLangsamer45kmh = 2131165408;
			
			// aapt resource value: 0x7f0800e1
			public const int DreiRadSchneller45kmh = 2131165409;
			
			// aapt resource value: 0x7f0800e2
			public const int Ecosticker_gruen_1000px = 2131165410;
			
			// aapt resource value: 0x7f0800e3
			public const int Ecosticker_rot_1000px = 2131165411;
			
			// aapt resource value: 0x7f0800e4
			public const int Elektro = 2131165412;
			
			// aapt resource value: 0x7f0800e5
			public const int EPlakette_ST_2015E_1000px = 2131165413;
			
			// aapt resource value: 0x7f0800e6
			public const int ErdeErlaubt = 2131165414;
			
			// aapt resource value: 0x7f0800e7
			public const int ErdeFahrverbot = 2131165415;
			
			// aapt resource value: 0x7f0800e8
			public const int ErdeUnbekannt = 2131165416;
			
			// aapt resource value: 0x7f0800e9
			public const int ErdeVorwarnung = 2131165417;
			
			// aapt resource value: 0x7f0800ea
			public const int Erdgas = 2131165418;
			
			// aapt resource value: 0x7f0800f0
			public const int ES_Plaketten_1000px = 2131165424;
			
			// aapt resource value: 0x7f0800eb
			public const int ES_Plakette_0_1000px = 2131165419;
			
			// aapt resource value: 0x7f0800ec
			public const int ES_Plakette_B_1000px = 2131165420;
			
			// aapt resource value: 0x7f0800ed
			public const int ES_Plakette_C_1000px = 2131165421;
			
			// aapt resource value: 0x7f0800ee
			public const int ES_Plakette_ECO_1000px = 2131165422;
			
			// aapt resource value: 0x7f0800ef
			public const int ES_Plakette_keine_1000px = 2131165423;
			
			// aapt resource value: 0x7f0800f1
			public const int es_reg_zertifikat_2020_barcelona = 2131165425;
			
			// aapt resource value: 0x7f0800f2
			public const int Fahrrad = 2131165426;
			
			// aapt resource value: 0x7f0800f3
			public const int FinnlandAlle = 2131165427;
			
			// aapt resource value: 0x7f0800f4
			public const int FinnlandDetailHelsinki = 2131165428;
			
			// aapt resource value: 0x7f0800f5
			public const int FrankreichAlle = 2131165429;
			
			// aapt resource value: 0x7f0800f6
			public const int FrankreichDetailAlpesMaritimesNizzaZPA = 2131165430;
			
			// aapt resource value: 0x7f0800f7
			public const int FrankreichDetailAnnecyZPA = 2131165431;
			
			// aapt resource value: 0x7f0800f8
			public const int FrankreichDetailArveTalZPA = 2131165432;
			
			// aapt resource value: 0x7f0800f9
			public const int FrankreichDetailAvignonZPA = 2131165433;
			
			// aapt resource value: 0x7f0800fa
			public const int FrankreichDetailBordeauxZPA = 2131165434;
			
			// aapt resource value: 0x7f0800fb
			public const int FrankreichDetailChamberyZPA = 2131165435;
			
			// aapt resource value: 0x7f0800fc
			public const int FrankreichDetailCoteDOrZPA = 2131165436;
			
			// aapt resource value: 0x7f0800fd
			public const int FrankreichDetailCreuseZPA = 2131165437;
			
			// aapt resource value: 0x7f0800fe
			public const int FrankreichDetailDeuxSevresZPA = 2131165438;
			
			// aapt resource value: 0x7f0800ff
			public const int FrankreichDetailDromeZPA = 2131165439;
			
			// aapt resource value: 0x7f080100
			public const int FrankreichDetailEureEtLoirZPA = 2131165440;
			
			// aapt resource value: 0x7f080101
			public const int FrankreichDetailFrejusTunnel = 2131165441;
			
			// aapt resource value: 0x7f080102
			public const int FrankreichDetailGersZPA = 2131165442;
			
			// aapt resource value: 0x7f080103
			public const int FrankreichDetailGirondeZPA = 2131165443;
			
			// aapt resource value: 0x7f080104
			public const int FrankreichDetailGrenobleUmweltspur = 2131165444;
			
			// aapt resource value: 0x7f080105
			public const int FrankreichDetailGrenobleZCR = 2131165445;
			
			// aapt resource value: 0x7f080106
			public const int FrankreichDetailGrenobleZPA = 2131165446;
			
			// aapt resource value: 0x7f080107
			public const int FrankreichDetailHauteSavoieZPA = 2131165447;
			
			// aapt resource value: 0x7f080108
			public const int FrankreichDetailHeraultZPA = 2131165448;
			
			// aapt resource value: 0x7f080109
			public const int FrankreichDetailIsereZPAd = 2131165449;
			
			// aapt resource value: 0x7f08010a
			public const int FrankreichDetailLilleZCR = 2131165450;
			
			// aapt resource value: 0x7f08010b
			public const int FrankreichDetailLilleZPA = 2131165451;
			
			// aapt resource value: 0x7f08010c
			public const int FrankreichDetailLoiretZPA = 2131165452;
			
			// aapt resource value: 0x7f08010d
			public const int FrankreichDetailLoireZPA = 2131165453;
			
			// aapt resource value: 0x7f08010e
			public const int FrankreichDetailLyonUmweltspurNord = 2131165454;
			
			// aapt resource value: 0x7f08010f
			public const int FrankreichDetailLyonUmweltspurSued = 2131165455;
			
			// aapt resource value: 0x7f080110
			public const int FrankreichDetailLyonZFE = 2131165456;
			
			// aapt resource value: 0x7f080111
			public const int FrankreichDetailLyonZPA = 2131165457;
			
			// aapt resource value: 0x7f080112
			public const int FrankreichDetailMaineEtLoireZPA = 2131165458;
			
			// aapt resource value: 0x7f080113
			public const int FrankreichDetailMarseilleZPA = 2131165459;
			
			// aapt resource value: 0x7f080114
			public const int FrankreichDetailMontBlancTunnel = 2131165460;
			
			// aapt resource value: 0x7f080115
			public const int FrankreichDetailMontpellierZFE = 2131165461;
			
			// aapt resource value: 0x7f080116
			public const int FrankreichDetailNancyZPA = 2131165462;
			
			// aapt resource value: 0x7f080117
			public const int FrankreichDetailNizzaZFE = 2131165463;
			
			// aapt resource value: 0x7f080118
			public const int FrankreichDetailParisA86AusserhalbZFE = 2131165464;
			
			// aapt resource value: 0x7f080119
			public const int FrankreichDetailParisA86InnerhalbZFE = 2131165465;
			
			// aapt resource value: 0x7f08011a
			public const int FrankreichDetailParisZCR = 2131165466;
			
			// aapt resource value: 0x7f08011b
			public const int FrankreichDetailParisZPA = 2131165467;
			
			// aapt resource value: 0x7f08011c
			public const int FrankreichDetailPuyDeDomeZPA = 2131165468;
			
			// aapt resource value: 0x7f08011d
			public const int FrankreichDetailPyreneesAtlantiquesZPA = 2131165469;
			
			// aapt resource value: 0x7f08011e
			public const int FrankreichDetailReimsZFE = 2131165470;
			
			// aapt resource value: 0x7f08011f
			public const int FrankreichDetailRennesZPA = 2131165471;
			
			// aapt resource value: 0x7f080120
			public const int FrankreichDetailRouenZFE = 2131165472;
			
			// aapt resource value: 0x7f080121
			public const int FrankreichDetailSaintEtienneZFE = 2131165473;
			
			// aapt resource value: 0x7f080122
			public const int FrankreichDetailSaintEtienneZPA = 2131165474;
			
			// aapt resource value: 0x7f080123
			public const int FrankreichDetailSavoieZPA = 2131165475;
			
			// aapt resource value: 0x7f080124
			public const int FrankreichDetailStrasbourgZFE = 2131165476;
			
			// aapt resource value: 0x7f080125
			public const int FrankreichDetailStrasbourgZPA = 2131165477;
			
			// aapt resource value: 0x7f080126
			public const int FrankreichDetailToulouseZFE = 2131165478;
			
			// aapt resource value: 0x7f080127
			public const int FrankreichDetailToulouseZPA = 2131165479;
			
			// aapt resource value: 0x7f080128
			public const int FrankreichDetailVendeeZPA = 2131165480;
			
			// aapt resource value: 0x7f080129
			public const int FrankreichDetailVienneZPA = 2131165481;
			
			// aapt resource value: 0x7f08012a
			public const int Fussgaenger = 2131165482;
			
			// aapt resource value: 0x7f08012b
			public const int Gelaendewagen = 2131165483;
			
			// aapt resource value: 0x7f08012c
			public const int Gelbe_Plakette_1000px = 2131165484;
			
			// aapt resource value: 0x7f08012d
			public const int googleg_disabled_color_18 = 2131165485;
			
			// aapt resource value: 0x7f08012e
			public const int googleg_standard_color_18 = 2131165486;
			
			// aapt resource value: 0x7f08012f
			public const int GriechenlandAlle = 2131165487;
			
			// aapt resource value: 0x7f080130
			public const int GriechenlandDetailAthenGrosserRing = 2131165488;
			
			// aapt resource value: 0x7f080131
			public const int GriechenlandDetailAthenKleinerRing = 2131165489;
			
			// aapt resource value: 0x7f080132
			public const int GrossbritannienAlle = 2131165490;
			
			// aapt resource value: 0x7f080133
			public const int GrossbritannienDetailBath = 2131165491;
			
			// aapt resource value: 0x7f080134
			public const int GrossbritannienDetailBirmingham = 2131165492;
			
			// aapt resource value: 0x7f080135
			public const int GrossbritannienDetailBrighton = 2131165493;
			
			// aapt resource value: 0x7f080136
			public const int GrossbritannienDetailGlasgow = 2131165494;
			
			// aapt resource value: 0x7f080137
			public const int GrossbritannienDetailGreaterManchester = 2131165495;
			
			// aapt resource value: 0x7f080138
			public const int GrossbritannienDetailLeeds = 2131165496;
			
			// aapt resource value: 0x7f080139
			public const int GrossbritannienDetailLondonLEZ = 2131165497;
			
			// aapt resource value: 0x7f08013a
			public const int GrossbritannienDetailLondonULEZ = 2131165498;
			
			// aapt resource value: 0x7f08013b
			public const int GrossbritannienDetailLondonZEZ = 2131165499;
			
			// aapt resource value: 0x7f08013c
			public const int GrossbritannienDetailNorwich = 2131165500;
			
			// aapt resource value: 0x7f08013d
			public const int GrossbritannienDetailNottingham = 2131165501;
			
			// aapt resource value: 0x7f08013e
			public const int GrossbritannienDetailOxford = 2131165502;
			
			// aapt resource value: 0x7f08013f
			public const int GrossbritannienDetailPortsmouth = 2131165503;
			
			// aapt resource value: 0x7f080140
			public const int GrossbritannienDetailYork = 2131165504;
			
			// aapt resource value: 0x7f080141
			public const int Gruene_Plakette_1000px = 2131165505;
			
			// aapt resource value: 0x7f080142
			public const int GZ_RZ_RGB = 2131165506;
			
			// aapt resource value: 0x7f080143
			public const int GZ_RZ_RGB_splash = 2131165507;
			
			// aapt resource value: 0x7f080144
			public const int Hafer = 2131165508;
			
			// aapt resource value: 0x7f08015a
			public const int IconClose = 2131165530;
			
			// aapt resource value: 0x7f08014b
			public const int icon_add_white = 2131165515;
			
			// aapt resource value: 0x7f08014c
			public const int icon_arrow_left = 2131165516;
			
			// aapt resource value: 0x7f08014d
			public const int icon_arrow_left_disabled = 2131165517;
			
			// aapt resource value: 0x7f08014e
			public const int icon_arrow_left_enabled = 2131165518;
			
			// aapt resource value: 0x7f08014f
			public const int icon_arrow_right = 2131165519;
			
			// aapt resource value: 0x7f080150
			public const int icon_favorite = 2131165520;
			
			// aapt resource value: 0x7f080151
			public const int icon_favorite_white = 2131165521;
			
			// aapt resource value: 0x7f080152
			public const int icon_info = 2131165522;
			
			// aapt resource value: 0x7f080153
			public const int icon_location = 2131165523;
			
			// aapt resource value: 0x7f080154
			public const int icon_shopping_cart = 2131165524;
			
			// aapt resource value: 0x7f080155
			public const int icon_toolbar_favorite = 2131165525;
			
			// aapt resource value: 0x7f080156
			public const int icon_toolbar_favorite_unselected = 2131165526;
			
			// aapt resource value: 0x7f080157
			public const int icon_toolbar_globe = 2131165527;
			
			// aapt resource value: 0x7f080158
			public const int icon_unbekannt = 2131165528;
			
			// aapt resource value: 0x7f080159
			public const int icon_zoom_initial = 2131165529;
			
			// aapt resource value: 0x7f080145
			public const int ic_clock_black_24dp = 2131165509;
			
			// aapt resource value: 0x7f080146
			public const int ic_keyboard_black_24dp = 2131165510;
			
			// aapt resource value: 0x7f080147
			public const int ic_mtrl_checked_circle = 2131165511;
			
			// aapt resource value: 0x7f080148
			public const int ic_mtrl_chip_checked_black = 2131165512;
			
			// aapt resource value: 0x7f080149
			public const int ic_mtrl_chip_checked_circle = 2131165513;
			
			// aapt resource value: 0x7f08014a
			public const int ic_mtrl_chip_close_circle = 2131165514;
			
			// aapt resource value: 0x7f08015b
			public const int Karotten = 2131165531;
			
			// aapt resource value: 0x7f08015c
			public const int Keine_E_Plakette_1000px = 2131165532;
			
			// aapt resource value: 0x7f08015d
			public const int Keine_Plakette_AT_1000px = 2131165533;
			
			// aapt resource value: 0x7f08015e
			public const int Keine_Plakette_DE_1000px = 2131165534;
			
			// aapt resource value: 0x7f08015f
			public const int Keine_Plakette_DK_1000px = 2131165535;
			
			// aapt resource value: 0x7f080160
			public const int Kleinbus = 2131165536;
			
			// aapt resource value: 0x7f080161
			public const int launch_background = 2131165537;
			
			// aapt resource value: 0x7f080162
			public const int launch_badges = 2131165538;
			
			// aapt resource value: 0x7f080163
			public const int Leer = 2131165539;
			
			// aapt resource value: 0x7f080164
			public const int LeichteNutzfahrzeuge = 2131165540;
			
			// aapt resource value: 0x7f080165
			public const int LKWmehrAls12t = 2131165541;
			
			// aapt resource value: 0x7f080166
			public const int LKWtransporterKleiner7t = 2131165542;
			
			// aapt resource value: 0x7f080167
			public const int LKWwenigerAls12t = 2131165543;
			
			// aapt resource value: 0x7f080168
			public const int LPG = 2131165544;
			
			// aapt resource value: 0x7f080169
			public const int MapOverlayBackground = 2131165545;
			
			// aapt resource value: 0x7f08016a
			public const int material_cursor_drawable = 2131165546;
			
			// aapt resource value: 0x7f08016b
			public const int material_ic_calendar_black_24dp = 2131165547;
			
			// aapt resource value: 0x7f08016c
			public const int material_ic_clear_black_24dp = 2131165548;
			
			// aapt resource value: 0x7f08016d
			public const int material_ic_edit_black_24dp = 2131165549;
			
			// aapt resource value: 0x7f08016e
			public const int material_ic_keyboard_arrow_left_black_24dp = 2131165550;
			
			// aapt resource value: 0x7f08016f
			public const int material_ic_keyboard_arrow_next_black_24dp = 2131165551;
			
			// aapt resource value: 0x7f080170
			public const int material_ic_keyboard_arrow_previous_black_24dp = 2131165552;
			
			// aapt resource value: 0x7f080171
			public const int material_ic_keyboard_arrow_right_black_24dp = 2131165553;
			
			// aapt resource value: 0x7f080172
			public const int material_ic_menu_arrow_down_black_24dp = 2131165554;
			
			// aapt resource value: 0x7f080173
			public const int material_ic_menu_arrow_up_black_24dp = 2131165555;
			
			// aapt resource value: 0x7f080174
			public const int MofaMoped = 2131165556;
			
			// aapt resource value: 0x7f080175
			public const int Motorrad = 2131165557;
			
			// aapt resource value: 0x7f080176
			public const int MotorradBW = 2131165558;
			
			// aapt resource value: 0x7f080177
			public const int mtrl_dialog_background = 2131165559;
			
			// aapt resource value: 0x7f080178
			public const int mtrl_dropdown_arrow = 2131165560;
			
			// aapt resource value: 0x7f080179
			public const int mtrl_ic_arrow_drop_down = 2131165561;
			
			// aapt resource value: 0x7f08017a
			public const int mtrl_ic_arrow_drop_up = 2131165562;
			
			// aapt resource value: 0x7f08017b
			public const int mtrl_ic_cancel = 2131165563;
			
			// aapt resource value: 0x7f08017c
			public const int mtrl_ic_error = 2131165564;
			
			// aapt resource value: 0x7f08017d
			public const int mtrl_navigation_bar_item_background = 2131165565;
			
			// aapt resource value: 0x7f08017e
			public const int mtrl_popupmenu_background = 2131165566;
			
			// aapt resource value: 0x7f08017f
			public const int mtrl_popupmenu_background_dark = 2131165567;
			
			// aapt resource value: 0x7f080180
			public const int mtrl_tabs_default_indicator = 2131165568;
			
			// aapt resource value: 0x7f080181
			public const int navigation_empty_icon = 2131165569;
			
			// aapt resource value: 0x7f080182
			public const int NiederlandeAlle = 2131165570;
			
			// aapt resource value: 0x7f080183
			public const int NiederlandeDetailAmsterdam_A10 = 2131165571;
			
			// aapt resource value: 0x7f080184
			public const int NiederlandeDetailAmsterdam_Stadt = 2131165572;
			
			// aapt resource value: 0x7f080185
			public const int NiederlandeDetailArnheim = 2131165573;
			
			// aapt resource value: 0x7f080186
			public const int NiederlandeDetailBreda = 2131165574;
			
			// aapt resource value: 0x7f080187
			public const int NiederlandeDetailDelft = 2131165575;
			
			// aapt resource value: 0x7f080188
			public const int NiederlandeDetailDenHaag_Stadt = 2131165576;
			
			// aapt resource value: 0x7f080189
			public const int NiederlandeDetailDenHaag_Zentrum = 2131165577;
			
			// aapt resource value: 0x7f08018a
			public const int NiederlandeDetailEindhoven = 2131165578;
			
			// aapt resource value: 0x7f08018b
			public const int NiederlandeDetailGroningen = 2131165579;
			
			// aapt resource value: 0x7f08018c
			public const int NiederlandeDetailHaarlem = 2131165580;
			
			// aapt resource value: 0x7f08018d
			public const int NiederlandeDetailHerzogenbusch = 2131165581;
			
			// aapt resource value: 0x7f08018e
			public const int NiederlandeDetailLeiden = 2131165582;
			
			// aapt resource value: 0x7f08018f
			public const int NiederlandeDetailMaastrichtStatensingel = 2131165583;
			
			// aapt resource value: 0x7f080190
			public const int NiederlandeDetailRijswijk = 2131165584;
			
			// aapt resource value: 0x7f080191
			public const int NiederlandeDetailRotterdam_1_Stadt = 2131165585;
			
			// aapt resource value: 0x7f080192
			public const int NiederlandeDetailRotterdam_2_Maasvlakte = 2131165586;
			
			// aapt resource value: 0x7f080193
			public const int NiederlandeDetailTilburg = 2131165587;
			
			// aapt resource value: 0x7f080194
			public const int NiederlandeDetailUtrecht = 2131165588;
			
			// aapt resource value: 0x7f080195
			public const int NorwegenAlle = 2131165589;
			
			// aapt resource value: 0x7f080196
			public const int NorwegenDetailBergen = 2131165590;
			
			// aapt resource value: 0x7f080197
			public const int NorwegenDetailOslo = 2131165591;
			
			// aapt resource value: 0x7f080198
			public const int notification_action_background = 2131165592;
			
			// aapt resource value: 0x7f080199
			public const int notification_bg = 2131165593;
			
			// aapt resource value: 0x7f08019a
			public const int notification_bg_low = 2131165594;
			
			// aapt resource value: 0x7f08019b
			public const int notification_bg_low_normal = 2131165595;
			
			// aapt resource value: 0x7f08019c
			public const int notification_bg_low_pressed = 2131165596;
			
			// aapt resource value: 0x7f08019d
			public const int notification_bg_normal = 2131165597;
			
			// aapt resource value: 0x7f08019e
			public const int notification_bg_normal_pressed = 2131165598;
			
			// aapt resource value: 0x7f08019f
			public const int notification_icon_background = 2131165599;
			
			// aapt resource value: 0x7f0801a0
			public const int notification_template_icon_bg = 2131165600;
			
			// aapt resource value: 0x7f0801a1
			public const int notification_template_icon_low_bg = 2131165601;
			
			// aapt resource value: 0x7f0801a2
			public const int notification_tile_bg = 2131165602;
			
			// aapt resource value: 0x7f0801a3
			public const int notify_panel_notification_icon_bg = 2131165603;
			
			// aapt resource value: 0x7f0801a4
			public const int OesterreichAlle = 2131165604;
			
			// aapt resource value: 0x7f0801a5
			public const int OesterreichDetailAusserfern = 2131165605;
			
			// aapt resource value: 0x7f0801a6
			public const int OesterreichDetailBurgenland = 2131165606;
			
			// aapt resource value: 0x7f0801a7
			public const int OesterreichDetailLinz = 2131165607;
			
			// aapt resource value: 0x7f0801a8
			public const int OesterreichDetailNiederoesterreich = 2131165608;
			
			// aapt resource value: 0x7f0801a9
			public const int OesterreichDetailOberoesterreich = 2131165609;
			
			// aapt resource value: 0x7f0801aa
			public const int OesterreichDetailSteiermark = 2131165610;
			
			// aapt resource value: 0x7f0801ab
			public const int OesterreichDetailTirol = 2131165611;
			
			// aapt resource value: 0x7f0801ac
			public const int OesterreichDetailWien = 2131165612;
			
			// aapt resource value: 0x7f0801ad
			public const int Pferd = 2131165613;
			
			// aapt resource value: 0x7f0801ae
			public const int Pickerl = 2131165614;
			
			// aapt resource value: 0x7f0801af
			public const int Pickerl_1_1000px = 2131165615;
			
			// aapt resource value: 0x7f0801b0
			public const int Pickerl_2_1000px = 2131165616;
			
			// aapt resource value: 0x7f0801b1
			public const int Pickerl_3_1000px = 2131165617;
			
			// aapt resource value: 0x7f0801b2
			public const int Pickerl_4_1000px = 2131165618;
			
			// aapt resource value: 0x7f0801b3
			public const int Pickerl_5_1000px = 2131165619;
			
			// aapt resource value: 0x7f0801b4
			public const int Pickerl_6_1000px = 2131165620;
			
			// aapt resource value: 0x7f0801b5
			public const int Pizza = 2131165621;
			
			// aapt resource value: 0x7f0801b6
			public const int PKW = 2131165622;
			
			// aapt resource value: 0x7f0801b7
			public const int PortugalAlle = 2131165623;
			
			// aapt resource value: 0x7f0801b8
			public const int PortugalDetailLissabonZone1 = 2131165624;
			
			// aapt resource value: 0x7f0801b9
			public const int PortugalDetailLissabonZone2 = 2131165625;
			
			// aapt resource value: 0x7f0801ba
			public const int progressbar_custom = 2131165626;
			
			// aapt resource value: 0x7f0801bb
			public const int Reg_Zertifikat_2020_Antwerpen_Gent = 2131165627;
			
			// aapt resource value: 0x7f0801bc
			public const int Reg_Zertifikat_2020_Daenemark = 2131165628;
			
			// aapt resource value: 0x7f0801bd
			public const int Reisebus = 2131165629;
			
			// aapt resource value: 0x7f0801be
			public const int Rote_Plakette_1000px = 2131165630;
			
			// aapt resource value: 0x7f0801bf
			public const int Schokolade = 2131165631;
			
			// aapt resource value: 0x7f0801c0
			public const int SchwedenAlle = 2131165632;
			
			// aapt resource value: 0x7f0801c1
			public const int SchwedenDetailGoeteborg = 2131165633;
			
			// aapt resource value: 0x7f0801c2
			public const int SchwedenDetailHelsingborg = 2131165634;
			
			// aapt resource value: 0x7f0801c3
			public const int SchwedenDetailLund = 2131165635;
			
			// aapt resource value: 0x7f0801c4
			public const int SchwedenDetailMalmoe = 2131165636;
			
			// aapt resource value: 0x7f0801c5
			public const int SchwedenDetailMoelndal = 2131165637;
			
			// aapt resource value: 0x7f0801c6
			public const int SchwedenDetailStockholm = 2131165638;
			
			// aapt resource value: 0x7f0801c7
			public const int SchwedenDetailStockholmUZHornsgatan = 2131165639;
			
			// aapt resource value: 0x7f0801c8
			public const int SchwedenDetailUmea = 2131165640;
			
			// aapt resource value: 0x7f0801c9
			public const int SchwedenDetailUppsala = 2131165641;
			
			// aapt resource value: 0x7f0801ca
			public const int SchweizAlle = 2131165642;
			
			// aapt resource value: 0x7f0801cb
			public const int SchweizDetailGenf = 2131165643;
			
			// aapt resource value: 0x7f0801cc
			public const int Shape = 2131165644;
			
			// aapt resource value: 0x7f0801cd
			public const int Skateboard = 2131165645;
			
			// aapt resource value: 0x7f0801ce
			public const int SpanienAlle = 2131165646;
			
			// aapt resource value: 0x7f0801cf
			public const int SpanienDetailBarcelona = 2131165647;
			
			// aapt resource value: 0x7f0801d0
			public const int SpanienDetailMadridCentral = 2131165648;
			
			// aapt resource value: 0x7f0801d1
			public const int SpanienDetailMadridEliptica = 2131165649;
			
			// aapt resource value: 0x7f0801d2
			public const int SpanienDetailMadridM30 = 2131165650;
			
			// aapt resource value: 0x7f0801d3
			public const int SpanienDetailSevilla = 2131165651;
			
			// aapt resource value: 0x7f0801d4
			public const int SpanienDetailValencia = 2131165652;
			
			// aapt resource value: 0x7f0801d5
			public const int SpanienDetailValladolid = 2131165653;
			
			// aapt resource value: 0x7f0801d6
			public const int SplashScreen = 2131165654;
			
			// aapt resource value: 0x7f0801d7
			public const int Sushi = 2131165655;
			
			// aapt resource value: 0x7f0801d8
			public const int test_custom_background = 2131165656;
			
			// aapt resource value: 0x7f0801d9
			public const int tooltip_frame_dark = 2131165657;
			
			// aapt resource value: 0x7f0801da
			public const int tooltip_frame_light = 2131165658;
			
			// aapt resource value: 0x7f0801db
			public const int Tretroller = 2131165659;
			
			// aapt resource value: 0x7f0801dc
			public const int TschechienAlle = 2131165660;
			
			// aapt resource value: 0x7f0801dd
			public const int TschechienDetailPrag1 = 2131165661;
			
			// aapt resource value: 0x7f0801de
			public const int TschechienDetailPrag2 = 2131165662;
			
			// aapt resource value: 0x7f0801df
			public const int UngarnAlle = 2131165663;
			
			// aapt resource value: 0x7f0801e0
			public const int UngarnDetailBudapestBuda = 2131165664;
			
			// aapt resource value: 0x7f0801e1
			public const int UngarnDetailBudapestCsepel = 2131165665;
			
			// aapt resource value: 0x7f0801e2
			public const int UngarnDetailBudapestCsepelCsillagtelep = 2131165666;
			
			// aapt resource value: 0x7f0801e3
			public const int UngarnDetailBudapestDelBuda = 2131165667;
			
			// aapt resource value: 0x7f0801e4
			public const int UngarnDetailBudapestDelPest1 = 2131165668;
			
			// aapt resource value: 0x7f0801e5
			public const int UngarnDetailBudapestDelPest2 = 2131165669;
			
			// aapt resource value: 0x7f0801e6
			public const int UngarnDetailBudapestEszakBuda1 = 2131165670;
			
			// aapt resource value: 0x7f0801e7
			public const int UngarnDetailBudapestEszakBuda2 = 2131165671;
			
			// aapt resource value: 0x7f0801e8
			public const int UngarnDetailBudapestEszakPest = 2131165672;
			
			// aapt resource value: 0x7f0801e9
			public const int UngarnDetailBudapestHegyvidek = 2131165673;
			
			// aapt resource value: 0x7f0801ea
			public const int UngarnDetailBudapestKelenvoelgy = 2131165674;
			
			// aapt resource value: 0x7f0801eb
			public const int UngarnDetailBudapestKeletPest = 2131165675;
			
			// aapt resource value: 0x7f0801ec
			public const int UngarnDetailBudapestKoezepPest = 2131165676;
			
			// aapt resource value: 0x7f0801ed
			public const int UngarnDetailBudapestPest = 2131165677;
			
			// aapt resource value: 0x7f0801ee
			public const int UngarnDetailBudapestPesterzsebet = 2131165678;
			
			// aapt resource value: 0x7f0801ef
			public const int UngarnDetailBudapestStadt = 2131165679;
			
			// aapt resource value: 0x7f0801f0
			public const int UngarnDetailBudapestStadtSmog = 2131165680;
			
			// aapt resource value: 0x7f0801f1
			public const int VierRadLeicht = 2131165681;
			
			// aapt resource value: 0x7f0801f2
			public const int VierRadSchwer = 2131165682;
			
			// aapt resource value: 0x7f0801f3
			public const int Wasserstoff = 2131165683;
			
			// aapt resource value: 0x7f0801f4
			public const int white_ripple = 2131165684;
			
			// aapt resource value: 0x7f0801f5
			public const int WohnmobilLeichter3500kg = 2131165685;
			
			// aapt resource value: 0x7f0801f6
			public const int WohnmobilSchwerer3500kg = 2131165686;
			
			// aapt resource value: 0x7f0801f7
			public const int ZugmaschinenT1 = 2131165687;
			
			// aapt resource value: 0x7f0701f8
			public const int Zone_Platzhalter = 2131165688;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f0a0100
			public const int aktuellesFahrzeugImageView = 2131362048;
			
			// aapt resource value: 0x7f0a0101
			public const int aktuellesFahrzeugTextView = 2131362049;
			
			// aapt resource value: 0x7f0a0102
			public const int button_aktivesfahrzeug = 2131362050;
			
			// aapt resource value: 0x7f0a0103
			public const int button_fahrzeugart = 2131362051;
			
			// aapt resource value: 0x7f0a0104
			public const int button_fahrzeugart_auswaehlen = 2131362052;
			
			// aapt resource value: 0x7f0a0105
			public const int button_fertig = 2131362053;
			
			// aapt resource value: 0x7f0a0106
			public const int button_frueher = 2131362054;
			
			// aapt resource value: 0x7f0a0107
			public const int button_motorisiert = 2131362055;
			
			// aapt resource value: 0x7f0a0108
			public const int button_sondereigenschaften = 2131362056;
			
			// aapt resource value: 0x7f0a0109
			public const int button_spaeter = 2131362057;
			
			// aapt resource value: 0x7f0a010a
			public const int button_unmotorisiert = 2131362058;
			
			// aapt resource value: 0x7f0a010b
			public const int button_zulassungsland = 2131362059;
			
			// aapt resource value: 0x7f0a010c
			public const int edit_fahrzeugname = 2131362060;
			
			// aapt resource value: 0x7f0a010d
			public const int edit_kennzeichen = 2131362061;
			
			// aapt resource value: 0x7f0a010e
			public const int fahrzeugeContainer = 2131362062;
			
			// aapt resource value: 0x7f0a010f
			public const int fahrzeugeListView = 2131362063;
			
			// aapt resource value: 0x7f0a0110
			public const int floatingActionButton = 2131362064;
			
			// aapt resource value: 0x7f0a0111
			public const int hinweisTextView = 2131362065;
			
			// aapt resource value: 0x7f0a0112
			public const int image_fahrzeug = 2131362066;
			
			// aapt resource value: 0x7f0a0113
			public const int image_title = 2131362067;
			
			// aapt resource value: 0x7f0a0114
			public const int imageView = 2131362068;
			
			// aapt resource value: 0x7f0a0115
			public const int initialRegionButton = 2131362069;
			
			// aapt resource value: 0x7f0a0116
			public const int karteContainer = 2131362070;
			
			// aapt resource value: 0x7f0a0117
			public const int landTitel = 2131362071;
			
			// aapt resource value: 0x7f0a0118
			public const int landTitelLocal = 2131362072;
			
			// aapt resource value: 0x7f0a0119
			public const int layout_details = 2131362073;
			
			// aapt resource value: 0x7f0a011a
			public const int layout_loading = 2131362074;
			
			// aapt resource value: 0x7f0a011b
			public const int layout_onboarding_fahrzeugart = 2131362075;
			
			// aapt resource value: 0x7f0a011c
			public const int layout_onboarding_name = 2131362076;
			
			// aapt resource value: 0x7f0a011d
			public const int layout_onboarding_start = 2131362077;
			
			// aapt resource value: 0x7f0a011e
			public const int lblSondereigenschaften = 2131362078;
			
			// aapt resource value: 0x7f0a011f
			public const int lblTextItem = 2131362079;
			
			// aapt resource value: 0x7f0a0120
			public const int list_einfahrstatus = 2131362080;
			
			// aapt resource value: 0x7f0a0121
			public const int list_fahrzeugart = 2131362081;
			
			// aapt resource value: 0x7f0a0122
			public const int listView = 2131362082;
			
			// aapt resource value: 0x7f0a0123
			public const int listview_auswahl = 2131362083;
			
			// aapt resource value: 0x7f0a0124
			public const int listview_editor_zulassungsland = 2131362084;
			
			// aapt resource value: 0x7f0a0125
			public const int locationButton = 2131362085;
			
			// aapt resource value: 0x7f0a0126
			public const int map = 2131362086;
			
			// aapt resource value: 0x7f0a0127
			public const int menu_bearbeiten = 2131362087;
			
			// aapt resource value: 0x7f0a0128
			public const int menu_favorit = 2131362088;
			
			// aapt resource value: 0x7f0a0129
			public const int menu_loeschen = 2131362089;
			
			// aapt resource value: 0x7f0a012a
			public const int menu_speichern = 2131362090;
			
			// aapt resource value: 0x7f0a012b
			public const int menu_sprache = 2131362091;
			
			// aapt resource value: 0x7f0a012c
			public const int menu_zulassungsland_cancel = 2131362092;
			
			// aapt resource value: 0x7f0a012d
			public const int menu_zulassungsland_done = 2131362093;
			
			// aapt resource value: 0x7f0a012e
			public const int overlay = 2131362094;
			
			// aapt resource value: 0x7f0a012f
			public const int overlayBackground = 2131362095;
			
			// aapt resource value: 0x7f0a0130
			public const int overlayHeaderTextView = 2131362096;
			
			// aapt resource value: 0x7f0a0131
			public const int overlayListView = 2131362097;
			
			// aapt resource value: 0x7f0a0132
			public const int radioButton = 2131362098;
			
			// aapt resource value: 0x7f0a0133
			public const int search_close_btn = 2131362099;
			
			// aapt resource value: 0x7f0a0134
			public const int searchview = 2131362100;
			
			// aapt resource value: 0x7f0a0135
			public const int searchView = 2131362101;
			
			// aapt resource value: 0x7f0a0136
			public const int statusCircleView = 2131362102;
			
			// aapt resource value: 0x7f0a0137
			public const int switchSondereigenschaften = 2131362103;
			
			// aapt resource value: 0x7f0a0138
			public const int text_aktivesfahrzeug_hinweis = 2131362104;
			
			// aapt resource value: 0x7f0a0139
			public const int text_datum = 2131362105;
			
			// aapt resource value: 0x7f0a013a
			public const int text_einfahrstatus_titel = 2131362106;
			
			// aapt resource value: 0x7f0a013b
			public const int text_fahrzeug = 2131362107;
			
			// aapt resource value: 0x7f0a013c
			public const int text_fahrzeugart_titel = 2131362108;
			
			// aapt resource value: 0x7f0a013d
			public const int text_fahrzeugdetail = 2131362109;
			
			// aapt resource value: 0x7f0a013e
			public const int text_fahrzeughasse = 2131362110;
			
			// aapt resource value: 0x7f0a013f
			public const int text_fahrzeugname = 2131362111;
			
			// aapt resource value: 0x7f0a0140
			public const int text_header = 2131362112;
			
			// aapt resource value: 0x7f0a0141
			public const int text_name_titel = 2131362113;
			
			// aapt resource value: 0x7f0a0142
			public const int text_onboarding_titel = 2131362114;
			
			// aapt resource value: 0x7f0a0143
			public const int text_onboarding_untertitel = 2131362115;
			
			// aapt resource value: 0x7f0a0144
			public const int text_status = 2131362116;
			
			// aapt resource value: 0x7f0a0145
			public const int text_status_erklaerung = 2131362117;
			
			// aapt resource value: 0x7f0a0146
			public const int text_title = 2131362118;
			
			// aapt resource value: 0x7f0a0147
			public const int text_zone_erklaerung = 2131362119;
			
			// aapt resource value: 0x7f0a0148
			public const int text_zone_land = 2131362120;
			
			// aapt resource value: 0x7f0a0149
			public const int text_zusatz = 2131362121;
			
			// aapt resource value: 0x7f0a014a
			public const int textView = 2131362122;
			
			// aapt resource value: 0x7f0a014b
			public const int toolbar = 2131362123;
			
			// aapt resource value: 0x7f0a014c
			public const int menu_auf_karte = 2131362124;
			
			// aapt resource value: 0x7f0a0150
			public const int text_kennzeichen = 2131362128;
			
			// aapt resource value: 0x7f0a0151
			public const int button_kraftstoff = 2131362129;
			
			// aapt resource value: 0x7f0a0152
			public const int switch_hybrid = 2131362130;
			
			// aapt resource value: 0x7f0a0153
			public const int button_kraftstoff2 = 2131362131;
			
			// aapt resource value: 0x7f0a0154
			public const int button_euronorm = 2131362132;
			
			// aapt resource value: 0x7f0a0155
			public const int button_plaketten = 2131362133;
			
			// aapt resource value: 0x7f0a0156
			public const int button_registrierungen = 2131362134;
			
			// aapt resource value: 0x7f0a0157
			public const int button_ausnahmen = 2131362135;
			
			// aapt resource value: 0x7f0a0158
			public const int text_erstzulassung = 2131362136;
			
			// aapt resource value: 0x7f0a0159
			public const int edit_erstzulassung = 2131362137;
			
			// aapt resource value: 0x7f0a015a
			public const int text_gewicht = 2131362138;
			
			// aapt resource value: 0x7f0a015b
			public const int edit_gewicht = 2131362139;
			
			// aapt resource value: 0x7f0a015c
			public const int text_gewicht_einheit = 2131362140;
			
			// aapt resource value: 0x7f0a015d
			public const int text_co2 = 2131362141;
			
			// aapt resource value: 0x7f0a015e
			public const int edit_co2 = 2131362142;
			
			// aapt resource value: 0x7f0a015f
			public const int text_co2_einheit = 2131362143;
			
			// aapt resource value: 0x7f0a0160
			public const int text_standgeraeusch = 2131362144;
			
			// aapt resource value: 0x7f0a0161
			public const int edit_standgeraeusch = 2131362145;
			
			// aapt resource value: 0x7f0a0162
			public const int text_standgeraeusch_einheit = 2131362146;
			
			// aapt resource value: 0x7f0a0163
			public const int switch_nachruestung_pm = 2131362147;
			
			// aapt resource value: 0x7f0a0164
			public const int switch_nachruestung_nox = 2131362148;
			
			// aapt resource value: 0x7f0a0165
			public const int edit_gueltigbis = 2131362149;
			
			// aapt resource value: 0x7f0a0166
			public const int layout_onboarding_kraftstoff = 2131362150;
			
			// aapt resource value: 0x7f0a0167
			public const int layout_onboarding_plaketten = 2131362151;
			
			// aapt resource value: 0x7f0a0168
			public const int text_kraftstoff_titel = 2131362152;
			
			// aapt resource value: 0x7f0a0169
			public const int list_kraftstoff = 2131362153;
			
			// aapt resource value: 0x7f0a016a
			public const int text_plaketten_titel = 2131362154;
			
			// aapt resource value: 0x7f0a016b
			public const int list_plakettengruppen = 2131362155;
			
			// aapt resource value: 0x7f0a016c
			public const int button_zurueck = 2131362156;
			
			// aapt resource value: 0x7f0a016d
			public const int button_weiter = 2131362157;
			
			// aapt resource value: 0x7f0a0190
			public const int text_luftdaten_meldung = 2131362192;
			
			// aapt resource value: 0x7f0a0191
			public const int layout_luftdaten = 2131362193;
			
			// aapt resource value: 0x7f0a0192
			public const int text_luftdaten_copyright = 2131362194;
			
			// aapt resource value: 0x7f0a0193
			public const int text_luftdatum_kurztitel = 2131362195;
			
			// aapt resource value: 0x7f0a0194
			public const int text_luftdatum_titel = 2131362196;
			
			// aapt resource value: 0x7f0a0195
			public const int text_luftdatum_wert = 2131362197;
			
			// aapt resource value: 0x7f0a0196
			public const int text_luftdatum_zeit = 2131362198;
			
			// aapt resource value: 0x7f0a01b0
			public const int menu_zonen = 2131362224;
			
			// aapt resource value: 0x7f0a01b1
			public const int menu_inapp_kaeufe = 2131362225;
			
			// aapt resource value: 0x7f0a01b2
			public const int menu_rechtliche_hinweise = 2131362226;
			
			// aapt resource value: 0x7f0a01b3
			public const int menu_about_app = 2131362227;
			
			// aapt resource value: 0x7f0a01b4
			public const int menu_version = 2131362228;
			
			// aapt resource value: 0x7f0a01b5
			public const int menu_fleetapp = 2131362229;
			
			// aapt resource value: 0x7f0a01b6
			public const int text_inapp_status = 2131362230;
			
			// aapt resource value: 0x7f0a01b7
			public const int layout_inapp_kaeufe = 2131362231;
			
			// aapt resource value: 0x7f0a01b8
			public const int check_produkt = 2131362232;
			
			// aapt resource value: 0x7f0a01b9
			public const int button_kaeufe_wiederherstellen = 2131362233;
			
			// aapt resource value: 0x7f0a01ba
			public const int list_zonen = 2131362234;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f0c0100
			public const int activity_fahrzeug_detail = 2131493120;
			
			// aapt resource value: 0x7f0c0101
			public const int activity_fahrzeug_edit = 2131493121;
			
			// aapt resource value: 0x7f0c0102
			public const int activity_main = 2131493122;
			
			// aapt resource value: 0x7f0c0103
			public const int activity_onboarding = 2131493123;
			
			// aapt resource value: 0x7f0c0104
			public const int activity_zone_detail = 2131493124;
			
			// aapt resource value: 0x7f0c0105
			public const int dialog_auswahl = 2131493125;
			
			// aapt resource value: 0x7f0c0106
			public const int dialog_spracheauswahl = 2131493126;
			
			// aapt resource value: 0x7f0c0107
			public const int dialog_zulassungsland = 2131493127;
			
			// aapt resource value: 0x7f0c0108
			public const int fragment_fahrzeugliste = 2131493128;
			
			// aapt resource value: 0x7f0c0109
			public const int karte = 2131493129;
			
			// aapt resource value: 0x7f0c010a
			public const int listheader_common = 2131493130;
			
			// aapt resource value: 0x7f0c010b
			public const int listitem_sondereigenschaften = 2131493131;
			
			// aapt resource value: 0x7f0c010c
			public const int listitem_zulassungsland = 2131493132;
			
			// aapt resource value: 0x7f0c010d
			public const int map_zone_row = 2131493133;
			
			// aapt resource value: 0x7f0c010e
			public const int row_einfahrstatus = 2131493134;
			
			// aapt resource value: 0x7f0c010f
			public const int row_fahrzeug = 2131493135;
			
			// aapt resource value: 0x7f0c0110
			public const int row_fahrzeugart = 2131493136;
			
			// aapt resource value: 0x7f0c0111
			public const int row_fahrzeugart_bis_tc8 = 2131493137;
			
			// aapt resource value: 0x7f0c0112
			public const int row_kategorie = 2131493138;
			
			// aapt resource value: 0x7f0c0113
			public const int auswahl_nachruestung = 2131493139;
			
			// aapt resource value: 0x7f0c0120
			public const int row_luftdatum = 2131493152;
			
			// aapt resource value: 0x7f0c0130
			public const int activity_inapp_kaeufe = 2131493168;
			
			// aapt resource value: 0x7f0c0131
			public const int activity_zone_list = 2131493169;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			// aapt resource value: 0x7f0e0000
			public const int menu_editor_zulassungsland = 2131623936;
			
			// aapt resource value: 0x7f0e0001
			public const int menu_fahrzeug_detail = 2131623937;
			
			// aapt resource value: 0x7f0e0002
			public const int menu_fahrzeug_edit = 2131623938;
			
			// aapt resource value: 0x7f0e0003
			public const int menu_main = 2131623939;
			
			// aapt resource value: 0x7f0e0004
			public const int menu_zone_detail = 2131623940;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
	}
}
