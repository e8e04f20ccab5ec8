#pragma warning disable 1591

namespace BrimeVo.Droid {
	
	
	public partial class Resource {
		
		public partial class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Boolean {
			
			// aapt resource value: 0x7f040000
			public const int abc_action_bar_embed_tabs = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int abc_config_actionMenuItemAllCaps = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int mtrl_btn_textappearance_all_caps = 2130968578;
			
			static Boolean() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f0a0000
			public const int CheckBox = 2131361792;
			
			// dasselbe Auswahlfeld der Zeile wie CheckBox (CheckableRelativeLayout sucht es unter diesem Namen)
			public const int Check = CheckBox;
			
			// aapt resource value: 0x7f0a0001
			public const int HeaderText = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public const int IconImage = 2131361794;
			
			// aapt resource value: 0x7f0a0003
			public const int SecondaryTitle = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int Title = 2131361796;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f0c0000
			public const int fahrzeugartselection_listitem_header = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int fahrzeugartselection_listitem_value = 2131492865;
			
			// aapt resource value: 0x7f0c0002
			public const int fahrzeugartselection_listitem_value_unmotorisiert = 2131492866;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f120000
			public const int app_name = 2131886080;
			
			// aapt resource value: 0x7f120001
			public const int bestellung_bitte_waehlen = 2131886081;
			
			// aapt resource value: 0x7f120002
			public const int statusapp_abbrechen = 2131886082;
			
			// aapt resource value: 0x7f120003
			public const int statusapp_aboutapp = 2131886083;
			
			// aapt resource value: 0x7f120004
			public const int statusapp_aboutapp_1 = 2131886084;
			
			// aapt resource value: 0x7f120005
			public const int statusapp_aboutapp_2 = 2131886085;
			
			// aapt resource value: 0x7f120006
			public const int statusapp_aboutapp_3 = 2131886086;
			
			// aapt resource value: 0x7f120007
			public const int statusapp_aboutapp_4 = 2131886087;
			
			// aapt resource value: 0x7f120008
			public const int statusapp_aboutapp_5 = 2131886088;
			
			// aapt resource value: 0x7f120009
			public const int statusapp_aboutapp_6 = 2131886089;
			
			// aapt resource value: 0x7f12000a
			public const int statusapp_adressePlatzhalter = 2131886090;
			
			// aapt resource value: 0x7f12000b
			public const int statusapp_adresssucheVerboten_titel = 2131886091;
			
			// aapt resource value: 0x7f12000c
			public const int statusapp_adresssucheVerboten_untertitel = 2131886092;
			
			// aapt resource value: 0x7f12000d
			public const int statusapp_aenderungsdatum = 2131886093;
			
			// aapt resource value: 0x7f12000e
			public const int statusapp_aktivesfahrzeug = 2131886094;
			
			// aapt resource value: 0x7f12000f
			public const int statusapp_aktivesfahrzeug_hinweis = 2131886095;
			
			// aapt resource value: 0x7f120010
			public const int statusapp_aktivesfahrzeug_setzen = 2131886096;
			
			// aapt resource value: 0x7f120011
			public const int statusapp_allezonen_titel = 2131886097;
			
			// aapt resource value: 0x7f120012
			public const int statusapp_angabefehlt = 2131886098;
			
			// aapt resource value: 0x7f120013
			public const int statusapp_appTitel_basic = 2131886099;
			
			// aapt resource value: 0x7f120014
			public const int statusapp_appTitel_fleet = 2131886100;
			
			// aapt resource value: 0x7f120015
			public const int statusapp_ausnahmegenehmigungen = 2131886101;
			
			// aapt resource value: 0x7f120016
			public const int statusapp_bearbeiten = 2131886102;
			
			// aapt resource value: 0x7f120017
			public const int statusapp_bittewarten = 2131886103;
			
			// aapt resource value: 0x7f120018
			public const int statusapp_co2_einheit = 2131886104;
			
			// aapt resource value: 0x7f120019
			public const int statusapp_co2_kurz = 2131886105;
			
			// aapt resource value: 0x7f12001a
			public const int statusapp_connecting_android = 2131886106;
			
			// aapt resource value: 0x7f12001b
			public const int statusapp_connecting_ios = 2131886107;
			
			// aapt resource value: 0x7f12001c
			public const int statusapp_connectionFailed_android = 2131886108;
			
			// aapt resource value: 0x7f12001d
			public const int statusapp_connectionFailed_ios = 2131886109;
			
			// aapt resource value: 0x7f12001e
			public const int statusapp_copyright = 2131886110;
			
			// aapt resource value: 0x7f12001f
			public const int statusapp_copyrighthinweis = 2131886111;
			
			// aapt resource value: 0x7f120020
			public const int statusapp_copyrighttext = 2131886112;
			
			// aapt resource value: 0x7f120021
			public const int statusapp_defaultfahrzeug_name = 2131886113;
			
			// aapt resource value: 0x7f120022
			public const int statusapp_detailsection = 2131886114;
			
			// aapt resource value: 0x7f120023
			public const int statusapp_einfahrerklaerung_erlaubt = 2131886115;
			
			// aapt resource value: 0x7f120024
			public const int statusapp_einfahrerklaerung_erlaubtmitplakette = 2131886116;
			
			// aapt resource value: 0x7f120025
			public const int statusapp_einfahrerklaerung_erlaubtmitregistrierung = 2131886117;
			
			// aapt resource value: 0x7f120026
			public const int statusapp_einfahrerklaerung_erlaubtohneplakette = 2131886118;
			
			// aapt resource value: 0x7f120027
			public const int statusapp_einfahrerklaerung_erlaubtohneregistrierung = 2131886119;
			
			// aapt resource value: 0x7f120028
			public const int statusapp_einfahrerklaerung_fahrzeugeigenschaftenunvollstaendig = 2131886120;
			
			// aapt resource value: 0x7f120029
			public const int statusapp_einfahrerklaerung_verboten = 2131886121;
			
			// aapt resource value: 0x7f12002a
			public const int statusapp_einfahrerklaerung_verbotenendgueltig = 2131886122;
			
			// aapt resource value: 0x7f12002b
			public const int statusapp_einfahrerklaerung_verbotenendgueltigregistrierung = 2131886123;
			
			// aapt resource value: 0x7f12002c
			public const int statusapp_einfahrerklaerung_verbotenohneplakette = 2131886124;
			
			// aapt resource value: 0x7f12002d
			public const int statusapp_einfahrerklaerung_verbotenohneregistrierung = 2131886125;
			
			// aapt resource value: 0x7f12002e
			public const int statusapp_einfahrerklaerung_verbotentemporaer = 2131886126;
			
			// aapt resource value: 0x7f12002f
			public const int statusapp_einfahrerklaerung_verbotentemporaerregistrierung = 2131886127;
			
			// aapt resource value: 0x7f120030
			public const int statusapp_einfahrerklaerung_vorwarnungaktiv = 2131886128;
			
			// aapt resource value: 0x7f120031
			public const int statusapp_erstelldatum = 2131886129;
			
			// aapt resource value: 0x7f120032
			public const int statusapp_euronorm = 2131886130;
			
			// aapt resource value: 0x7f120033
			public const int statusapp_fahrzeugart = 2131886131;
			
			// aapt resource value: 0x7f120034
			public const int statusapp_fahrzeugbearbeiten = 2131886132;
			
			// aapt resource value: 0x7f120035
			public const int statusapp_fahrzeuge = 2131886133;
			
			// aapt resource value: 0x7f120036
			public const int statusapp_fahrzeugeigenschaftenunvollstaendig = 2131886134;
			
			// aapt resource value: 0x7f120037
			public const int statusapp_fahrzeugklasse = 2131886135;
			
			// aapt resource value: 0x7f120038
			public const int statusapp_fahrzeugloeschen = 2131886136;
			
			// aapt resource value: 0x7f120039
			public const int statusapp_fahrzeugname = 2131886137;
			
			// aapt resource value: 0x7f12003a
			public const int statusapp_fahrzeugname_platzhalter = 2131886138;
			
			// aapt resource value: 0x7f12003b
			public const int statusapp_favoriten_add = 2131886139;
			
			// aapt resource value: 0x7f12003c
			public const int statusapp_favoriten_erklaerung = 2131886140;
			
			// aapt resource value: 0x7f12003d
			public const int statusapp_favoriten_remove = 2131886141;
			
			// aapt resource value: 0x7f12003e
			public const int statusapp_favoriten_titel = 2131886142;
			
			// aapt resource value: 0x7f12003f
			public const int statusapp_fertig = 2131886143;
			
			// aapt resource value: 0x7f120040
			public const int statusapp_filter_fahrzeugartfehlt = 2131886144;
			
			// aapt resource value: 0x7f120041
			public const int statusapp_filter_kraftstofffehlt = 2131886145;
			
			// aapt resource value: 0x7f120042
			public const int statusapp_filter_sortieren = 2131886146;
			
			// aapt resource value: 0x7f120043
			public const int statusapp_fleetapppromotion = 2131886147;
			
			// aapt resource value: 0x7f120044
			public const int statusapp_frueher = 2131886148;
			
			// aapt resource value: 0x7f120045
			public const int statusapp_gewicht = 2131886149;
			
			// aapt resource value: 0x7f120046
			public const int statusapp_gewicht_einheit = 2131886150;
			
			// aapt resource value: 0x7f120047
			public const int statusapp_heute = 2131886151;
			
			// aapt resource value: 0x7f120048
			public const int statusapp_hybrid = 2131886152;
			
			// aapt resource value: 0x7f120049
			public const int statusapp_kalenderZukunftVerboten_titel = 2131886153;
			
			// aapt resource value: 0x7f12004a
			public const int statusapp_kalenderZukunftVerboten_untertitel = 2131886154;
			
			// aapt resource value: 0x7f12004b
			public const int statusapp_keinInternet = 2131886155;
			
			// aapt resource value: 0x7f12004c
			public const int statusapp_kennzeichen = 2131886156;
			
			// aapt resource value: 0x7f12004d
			public const int statusapp_kraftstoffart = 2131886157;
			
			// aapt resource value: 0x7f12004e
			public const int statusapp_kraftstoffart2 = 2131886158;
			
			// aapt resource value: 0x7f12004f
			public const int statusapp_login = 2131886159;
			
			// aapt resource value: 0x7f120050
			public const int statusapp_login_abmelden = 2131886160;
			
			// aapt resource value: 0x7f120051
			public const int statusapp_login_angemeldetals = 2131886161;
			
			// aapt resource value: 0x7f120052
			public const int statusapp_login_fehler = 2131886162;
			
			// aapt resource value: 0x7f120053
			public const int statusapp_login_fehler_deviceidincorrect = 2131886163;
			
			// aapt resource value: 0x7f120054
			public const int statusapp_login_fehler_internalservererror = 2131886164;
			
			// aapt resource value: 0x7f120055
			public const int statusapp_login_fehler_notafleetappuser = 2131886165;
			
			// aapt resource value: 0x7f120056
			public const int statusapp_login_fehler_unknownerror = 2131886166;
			
			// aapt resource value: 0x7f120057
			public const int statusapp_login_fehler_userinactive = 2131886167;
			
			// aapt resource value: 0x7f120058
			public const int statusapp_login_fehler_userpasswordincorrect = 2131886168;
			
			// aapt resource value: 0x7f120059
			public const int statusapp_login_hilfe = 2131886169;
			
			// aapt resource value: 0x7f12005a
			public const int statusapp_login_laeuft = 2131886170;
			
			// aapt resource value: 0x7f12005b
			public const int statusapp_login_password = 2131886171;
			
			// aapt resource value: 0x7f12005c
			public const int statusapp_login_titel = 2131886172;
			
			// aapt resource value: 0x7f12005d
			public const int statusapp_login_username = 2131886173;
			
			// aapt resource value: 0x7f12005e
			public const int statusapp_luftdaten_fehler = 2131886174;
			
			// aapt resource value: 0x7f12005f
			public const int statusapp_luftdaten_laden = 2131886175;
			
			// aapt resource value: 0x7f120060
			public const int statusapp_luftdaten_leer = 2131886176;
			
			// aapt resource value: 0x7f120061
			public const int statusapp_luftdaten_status_gut = 2131886177;
			
			// aapt resource value: 0x7f120062
			public const int statusapp_luftdaten_status_maessig = 2131886178;
			
			// aapt resource value: 0x7f120063
			public const int statusapp_luftdaten_status_schlecht = 2131886179;
			
			// aapt resource value: 0x7f120064
			public const int statusapp_maximaleFahrzeuge_basic = 2131886180;
			
			// aapt resource value: 0x7f120065
			public const int statusapp_maximaleFahrzeuge_fleet = 2131886181;
			
			// aapt resource value: 0x7f120066
			public const int statusapp_maximaleFahrzeuge_titel = 2131886182;
			
			// aapt resource value: 0x7f120067
			public const int statusapp_mehr = 2131886183;
			
			// aapt resource value: 0x7f120068
			public const int statusapp_meinefahrzeuge = 2131886184;
			
			// aapt resource value: 0x7f120069
			public const int statusapp_menuBestellen = 2131886185;
			
			// aapt resource value: 0x7f12006a
			public const int statusapp_menuFleetapp = 2131886186;
			
			// aapt resource value: 0x7f12006b
			public const int statusapp_menuInAppPurchases = 2131886187;
			
			// aapt resource value: 0x7f12006c
			public const int statusapp_menuInfo = 2131886188;
			
			// aapt resource value: 0x7f12006d
			public const int statusapp_menuMehrInfo = 2131886189;
			
			// aapt resource value: 0x7f12006e
			public const int statusapp_nachruestung_nox = 2131886190;
			
			// aapt resource value: 0x7f12006f
			public const int statusapp_nachruestung_nox_kurz = 2131886191;
			
			// aapt resource value: 0x7f120070
			public const int statusapp_nachruestung_pm = 2131886192;
			
			// aapt resource value: 0x7f120071
			public const int statusapp_nachruestung_pm_kurz = 2131886193;
			
			// aapt resource value: 0x7f120072
			public const int statusapp_needssubscription = 2131886194;
			
			// aapt resource value: 0x7f120073
			public const int statusapp_needssubscription_detail = 2131886195;
			
			// aapt resource value: 0x7f120074
			public const int statusapp_nichtverfuegbar_busselkw = 2131886196;
			
			// aapt resource value: 0x7f120075
			public const int statusapp_nichtverfuegbar_fahrzeugart_abonnement = 2131886197;
			
			// aapt resource value: 0x7f120076
			public const int statusapp_nichtverfuegbar_funktion_erklaerung = 2131886198;
			
			// aapt resource value: 0x7f120077
			public const int statusapp_nichtverfuegbar_funktion_titel = 2131886199;
			
			// aapt resource value: 0x7f120078
			public const int statusapp_nichtverfuegbar_inhalt_erklaerung = 2131886200;
			
			// aapt resource value: 0x7f120079
			public const int statusapp_nichtverfuegbar_inhalt_titel = 2131886201;
			
			// aapt resource value: 0x7f12007a
			public const int statusapp_ok = 2131886202;
			
			// aapt resource value: 0x7f12007b
			public const int statusapp_onboarding_fahrzeugart_titel = 2131886203;
			
			// aapt resource value: 0x7f12007c
			public const int statusapp_onboarding_kraftstoff_titel = 2131886204;
			
			// aapt resource value: 0x7f12007d
			public const int statusapp_onboarding_name_titel = 2131886205;
			
			// aapt resource value: 0x7f12007e
			public const int statusapp_onboarding_plaketten_titel = 2131886206;
			
			// aapt resource value: 0x7f12007f
			public const int statusapp_onboarding_start_buttonmotorisiert = 2131886207;
			
			// aapt resource value: 0x7f120080
			public const int statusapp_onboarding_start_buttonunmotorisiert = 2131886208;
			
			// aapt resource value: 0x7f120081
			public const int statusapp_onboarding_start_subtitle = 2131886209;
			
			// aapt resource value: 0x7f120082
			public const int statusapp_onboarding_start_title = 2131886210;
			
			// aapt resource value: 0x7f120083
			public const int statusapp_onlineshop = 2131886211;
			
			// aapt resource value: 0x7f120084
			public const int statusapp_plakettebestellen = 2131886212;
			
			// aapt resource value: 0x7f120085
			public const int statusapp_plaketten = 2131886213;
			
			// aapt resource value: 0x7f120086
			public const int statusapp_plakettenauswahl_auswaehlen = 2131886214;
			
			// aapt resource value: 0x7f120087
			public const int statusapp_plakettenauswahl_entfernen = 2131886215;
			
			// aapt resource value: 0x7f120088
			public const int statusapp_purchases_additionalFahrzeuge_details = 2131886216;
			
			// aapt resource value: 0x7f120089
			public const int statusapp_purchases_additionalFahrzeuge_titel001 = 2131886217;
			
			// aapt resource value: 0x7f12008a
			public const int statusapp_purchases_additionalFahrzeuge_titel002 = 2131886218;
			
			// aapt resource value: 0x7f12008b
			public const int statusapp_purchases_addressSearch_details = 2131886219;
			
			// aapt resource value: 0x7f12008c
			public const int statusapp_purchases_addressSearch_titel = 2131886220;
			
			// aapt resource value: 0x7f12008d
			public const int statusapp_purchases_calendarFuture_details = 2131886221;
			
			// aapt resource value: 0x7f12008e
			public const int statusapp_purchases_calendarFuture_titel = 2131886222;
			
			// aapt resource value: 0x7f12008f
			public const int statusapp_registrierungbestellen = 2131886223;
			
			// aapt resource value: 0x7f120090
			public const int statusapp_registrierungen = 2131886224;
			
			// aapt resource value: 0x7f120091
			public const int statusapp_restorePurchases = 2131886225;
			
			// aapt resource value: 0x7f120092
			public const int statusapp_shopKaufen = 2131886226;
			
			// aapt resource value: 0x7f120093
			public const int statusapp_shopSubtitle = 2131886227;
			
			// aapt resource value: 0x7f120094
			public const int statusapp_shopTitle = 2131886228;
			
			// aapt resource value: 0x7f120095
			public const int statusapp_showonmap = 2131886229;
			
			// aapt resource value: 0x7f120096
			public const int statusapp_sondereigenschaften = 2131886230;
			
			// aapt resource value: 0x7f120097
			public const int statusapp_spaeter = 2131886231;
			
			// aapt resource value: 0x7f120098
			public const int statusapp_sprachewaehlen = 2131886232;
			
			// aapt resource value: 0x7f120099
			public const int statusapp_sprachewaehlen_bestaetigen = 2131886233;
			
			// aapt resource value: 0x7f12009a
			public const int statusapp_standgeraeusch = 2131886234;
			
			// aapt resource value: 0x7f12009b
			public const int statusapp_standgeraeusch_einheit = 2131886235;
			
			// aapt resource value: 0x7f12009c
			public const int statusapp_statussection = 2131886236;
			
			// aapt resource value: 0x7f12009d
			public const int statusapp_subscription_active_long = 2131886237;
			
			// aapt resource value: 0x7f12009e
			public const int statusapp_subscription_active_short = 2131886238;
			
			// aapt resource value: 0x7f12009f
			public const int statusapp_subscription_cancel = 2131886239;
			
			// aapt resource value: 0x7f1200a0
			public const int statusapp_subscription_duration_monthly = 2131886240;
			
			// aapt resource value: 0x7f1200a1
			public const int statusapp_subscription_duration_quarterly = 2131886241;
			
			// aapt resource value: 0x7f1200a2
			public const int statusapp_subscription_duration_yearly = 2131886242;
			
			// aapt resource value: 0x7f1200a3
			public const int statusapp_subscription_expires_long = 2131886243;
			
			// aapt resource value: 0x7f1200a4
			public const int statusapp_subscription_expires_short = 2131886244;
			
			// aapt resource value: 0x7f1200a5
			public const int statusapp_subscription_general_details = 2131886245;
			
			// aapt resource value: 0x7f1200a6
			public const int statusapp_subscription_groups_bus = 2131886246;
			
			// aapt resource value: 0x7f1200a7
			public const int statusapp_subscription_groups_bus_details = 2131886247;
			
			// aapt resource value: 0x7f1200a8
			public const int statusapp_subscription_groups_bus_tier = 2131886248;
			
			// aapt resource value: 0x7f1200a9
			public const int statusapp_subscription_groups_camper = 2131886249;
			
			// aapt resource value: 0x7f1200aa
			public const int statusapp_subscription_groups_camper_details = 2131886250;
			
			// aapt resource value: 0x7f1200ab
			public const int statusapp_subscription_groups_camper_tier = 2131886251;
			
			// aapt resource value: 0x7f1200ac
			public const int statusapp_subscription_groups_truck = 2131886252;
			
			// aapt resource value: 0x7f1200ad
			public const int statusapp_subscription_groups_truck_details = 2131886253;
			
			// aapt resource value: 0x7f1200ae
			public const int statusapp_subscription_groups_truck_tier = 2131886254;
			
			// aapt resource value: 0x7f1200af
			public const int statusapp_subscription_options = 2131886255;
			
			// aapt resource value: 0x7f1200b0
			public const int statusapp_subscription_terms_android = 2131886256;
			
			// aapt resource value: 0x7f1200b1
			public const int statusapp_subscription_terms_ios = 2131886257;
			
			// aapt resource value: 0x7f1200b2
			public const int statusapp_subscription_yoursubscription = 2131886258;
			
			// aapt resource value: 0x7f1200b3
			public const int statusapp_systemsprache = 2131886259;
			
			// aapt resource value: 0x7f1200b4
			public const int statusapp_version = 2131886260;
			
			// aapt resource value: 0x7f1200b5
			public const int statusapp_weiter = 2131886261;
			
			// aapt resource value: 0x7f1200b6
			public const int statusapp_zonen_uebersicht = 2131886262;
			
			// aapt resource value: 0x7f1200b7
			public const int statusapp_zonenanort = 2131886263;
			
			// aapt resource value: 0x7f1200b8
			public const int statusapp_zulassung = 2131886264;
			
			// aapt resource value: 0x7f1200b9
			public const int statusapp_zulassungsland = 2131886265;
			
			// aapt resource value: 0x7f1200ba
			public const int statusapp_zurueck = 2131886266;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
