#pragma warning disable 1591

namespace LorneRo.Andriod {
	
	
	/// <summary>
	///  Fake resource holder formatted like the Android resource systems &lt;c>R&lt;/c> class ;)
	/// </summary>
	public partial class Resource {
		
		public class Color {
			
			public const int inputTextColor = 2131099648;
			
			public const int light_blue_600 = 2131099649;
			
			public const int primaryColor = 2131099650;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Drawable {
			
			public const int CameraIconWhite = 2131230720;
			
			public const int dot_selected = 2131230721;
			
			public const int dot_unselected = 2131230722;
			
			public const int ic_ape_nav = 2131230723;
			
			public const int ic_cloud_download = 2131230724;
			
			public const int ic_format_list_bulleted = 2131230725;
			
			public const int ic_view_headline = 2131230726;
			
			public const int ic_zoom_out_map = 2131230727;
			
			public const int spinner_dropdown = 2131230728;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			public const int AdminMenu = 2131361792;
			
			public const int AdminNewsfeed = 2131361793;
			
			public const int CreateNewProject = 2131361794;
			
			public const int DiagnosticsMenu = 2131361795;
			
			public const int HelpAndSupport = 2131361796;
			
			public const int HelpCenter = 2131361797;
			
			public const int LaunchWebApp = 2131361798;
			
			public const int Log = 2131361799;
			
			public const int LoginRoot = 2131361800;
			
			public const int Logout = 2131361801;
			
			public const int ManageProject = 2131361802;
			
			public const int NOP2_0 = 2131361803;
			
			public const int NOP2_1 = 2131361804;
			
			public const int NOP2_2 = 2131361805;
			
			public const int OnlineOffline = 2131361806;
			
			public const int PermissionsAcknowledgmentOk = 2131361807;
			
			public const int Project = 2131361808;
			
			public const int ProjectActions = 2131361809;
			
			public const int ProjectDrawings = 2131361810;
			
			public const int ProjectForms = 2131361811;
			
			public const int ProjectMemos = 2131361812;
			
			public const int ProjectMenu = 2131361813;
			
			public const int ProjectNewsfeed = 2131361814;
			
			public const int RadioButtonsContainer = 2131361815;
			
			public const int RegenerateEntities = 2131361816;
			
			public const int SupportMenu = 2131361817;
			
			public const int Webview0 = 2131361818;
			
			public const int Webview1 = 2131361819;
			
			public const int Webview2 = 2131361820;
			
			public const int Webview3 = 2131361821;
			
			public const int Webview4 = 2131361822;
			
			public const int annotating_tools = 2131361823;
			
			public const int backToEmailButton = 2131361824;
			
			public const int btn_site_assistant = 2131361825;
			
			public const int caption = 2131361826;
			
			public const int dialog_container = 2131361827;
			
			public const int dotLayout = 2131361828;
			
			// the same view as drawer_layout (the code names it both ways)
			public const int drawerLayout = 2131361829;
			
			public const int drawer_layout = 2131361829;
			
			// the same view as drawer_layout (the code names it both ways)
			public const int drawer_layout_nav = 2131361829;
			
			public const int emailEditText = 2131361830;
			
			public const int emailStatusLabel = 2131361831;
			
			public const int getStartedButton = 2131361832;
			
			public const int imageViewCardImage = 2131361833;
			
			public const int loading_indicator = 2131361834;
			
			public const int mailappButton = 2131361835;
			
			public const int main_content = 2131361836;
			
			public const int manulLoginButton = 2131361837;
			
			// the same view as siteAssistantContainer (the code names it both ways)
			public const int mapViewContainer = 2131361859;
			
			public const int nameLabel = 2131361838;
			
			public const int navigationHeaderViewContainer = 2131361839;
			
			public const int navigationView = 2131361840;
			
			public const int openChangeAccountButton = 2131361841;
			
			public const int otherEmailButton = 2131361842;
			
			public const int otherServerButton = 2131361843;
			
			public const int projectSelectListView = 2131361844;
			
			public const int projectSelectSearchView = 2131361845;
			
			public const int root_view = 2131361846;
			
			public const int sendMagicLinkButton = 2131361847;
			
			public const int serverLabel = 2131361848;
			
			public const int serverText = 2131361849;
			
			public const int sfoSelector_filterText = 2131361850;
			
			public const int sfoSelector_itemsContainer = 2131361851;
			
			public const int sfoSelector_listScroller = 2131361852;
			
			public const int shellHeaderView = 2131361853;
			
			public const int signInAsLayout = 2131361854;
			
			public const int signInAsNameLabel = 2131361855;
			
			public const int signInAsOtherAccountButton = 2131361856;
			
			public const int signInAsServerLabel = 2131361857;
			
			public const int siteAssistantButtonView = 2131361858;
			
			public const int siteAssistantContainer = 2131361859;
			
			public const int siteAssistantLoadingIndicator = 2131361875;
			
			public const int siteAssistantWebView = 2131361860;
			
			public const int splashViewPager = 2131361861;
			
			public const int textLoading = 2131361862;
			
			public const int title = 2131361863;
			
			public const int toolbar = 2131361864;
			
			public const int txtLockout = 2131361865;
			
			public const int txtStatus = 2131361866;
			
			public const int urlLabel = 2131361867;
			
			public const int useServerButton = 2131361868;
			
			public const int viewPager = 2131361869;
			
			public const int viewStubNavigation = 2131361870;
			
			public const int webView = 2131361871;
			
			public const int webViewContents = 2131361872;
			
			public const int webViewHelp = 2131361873;
			
			public const int webViewProposalSecuring = 2131361874;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Layout {
			
			public const int LayoutShell = 2131558400;
			
			public const int activity_main = 2131558401;
			
			public const int ape_sfo_selector = 2131558402;
			
			public const int fragment_splash_page = 2131558403;
			
			public const int login_page = 2131558404;
			
			public const int project_select_dialog = 2131558405;
			
			public const int project_select_dialog_item = 2131558406;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			public const int navigation_menu = 2131623936;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class Mipmap {
			
			public const int ic_launcher = 2131689472;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public class String {
			
			public const int abc_action_bar_home_description = 2131886082;
			
			public const int abc_action_bar_up_description = 2131886083;
			
			public const int abc_action_menu_overflow_description = 2131886084;
			
			public const int abc_action_mode_done = 2131886085;
			
			public const int abc_activitychooserview_choose_application = 2131886087;
			
			public const int abc_activity_chooser_view_see_all = 2131886086;
			
			public const int abc_capital_off = 2131886088;
			
			public const int abc_capital_on = 2131886089;
			
			public const int abc_menu_alt_shortcut_label = 2131886090;
			
			public const int abc_menu_ctrl_shortcut_label = 2131886091;
			
			public const int abc_menu_delete_shortcut_label = 2131886092;
			
			public const int abc_menu_enter_shortcut_label = 2131886093;
			
			public const int abc_menu_function_shortcut_label = 2131886094;
			
			public const int abc_menu_meta_shortcut_label = 2131886095;
			
			public const int abc_menu_shift_shortcut_label = 2131886096;
			
			public const int abc_menu_space_shortcut_label = 2131886097;
			
			public const int abc_menu_sym_shortcut_label = 2131886098;
			
			public const int abc_prepend_shortcut_label = 2131886099;
			
			public const int abc_search_hint = 2131886100;
			
			public const int abc_searchview_description_clear = 2131886101;
			
			public const int abc_searchview_description_query = 2131886102;
			
			public const int abc_searchview_description_search = 2131886103;
			
			public const int abc_searchview_description_submit = 2131886104;
			
			public const int abc_searchview_description_voice = 2131886105;
			
			public const int abc_shareactionprovider_share_with = 2131886106;
			
			public const int abc_shareactionprovider_share_with_application = 2131886107;
			
			public const int abc_toolbar_collapse_description = 2131886108;
			
			public const int appbar_scrolling_view_behavior = 2131886110;
			
			public const int ApplicationName = 2131886080;
			
			public const int app_name = 2131886109;
			
			public const int articles_list_fragment_error_message = 2131886111;
			
			public const int articles_list_fragment_no_articles_found = 2131886112;
			
			public const int ask_request_list_failed_request_message = 2131886113;
			
			public const int belvedere_dialog_camera = 2131886114;
			
			public const int belvedere_dialog_gallery = 2131886115;
			
			public const int belvedere_fam_desc_collapse_fam = 2131886116;
			
			public const int belvedere_fam_desc_expand_fam = 2131886117;
			
			public const int belvedere_fam_desc_open_gallery = 2131886118;
			
			public const int belvedere_fam_desc_open_google_photos = 2131886119;
			
			public const int belvedere_image_stream_file_too_large = 2131886120;
			
			public const int belvedere_image_stream_title = 2131886121;
			
			public const int belvedere_image_stream_unknown_app = 2131886122;
			
			public const int belvedere_permissions_denied = 2131886123;
			
			public const int belvedere_sdk_fpa_suffix_v2 = 2131886124;
			
			public const int belvedere_stream_item_camera_tile_desc = 2131886125;
			
			public const int belvedere_stream_item_select_file_desc = 2131886126;
			
			public const int belvedere_stream_item_select_image_desc = 2131886127;
			
			public const int belvedere_stream_item_unselect_file_desc = 2131886128;
			
			public const int belvedere_stream_item_unselect_image_desc = 2131886129;
			
			public const int belvedere_toolbar_desc_collapse = 2131886130;
			
			public const int bottom_sheet_behavior = 2131886131;
			
			public const int categories_list_fragment_error_message = 2131886132;
			
			public const int character_counter_content_description = 2131886133;
			
			public const int character_counter_overflowed_content_description = 2131886134;
			
			public const int character_counter_pattern = 2131886135;
			
			public const int chip_text = 2131886136;
			
			public const int clear_text_end_icon_content_description = 2131886137;
			
			public const int close_drawer = 2131886138;
			
			public const int close_drawer_dropdown = 2131886139;
			
			public const int common_google_play_services_unknown_issue = 2131886140;
			
			public const int contact_fragment_title = 2131886141;
			
			public const int copy_toast_msg = 2131886142;
			
			public const int error_icon_content_description = 2131886143;
			
			public const int error_msg_invalid_email = 2131886144;
			
			public const int error_msg_invalid_message = 2131886145;
			
			public const int error_msg_invalid_name = 2131886146;
			
			public const int exposed_dropdown_menu_content_description = 2131886147;
			
			public const int fab_transformation_scrim_behavior = 2131886148;
			
			public const int fab_transformation_sheet_behavior = 2131886149;
			
			public const int fallback_menu_item_copy_link = 2131886150;
			
			public const int fallback_menu_item_open_in_browser = 2131886151;
			
			public const int fallback_menu_item_share_link = 2131886152;
			
			public const int Hello = 2131886081;
			
			public const int help_search_no_results_label = 2131886153;
			
			public const int help_search_subtitle_format = 2131886154;
			
			public const int help_see_all_articles_label = 2131886155;
			
			public const int help_see_all_n_articles_label = 2131886156;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131886157;
			
			public const int icon_content_description = 2131886158;
			
			public const int mtrl_badge_numberless_content_description = 2131886159;
			
			public const int mtrl_chip_close_icon_content_description = 2131886160;
			
			public const int mtrl_exceed_max_badge_number_suffix = 2131886161;
			
			public const int mtrl_picker_a11y_next_month = 2131886162;
			
			public const int mtrl_picker_a11y_prev_month = 2131886163;
			
			public const int mtrl_picker_announce_current_selection = 2131886164;
			
			public const int mtrl_picker_cancel = 2131886165;
			
			public const int mtrl_picker_confirm = 2131886166;
			
			public const int mtrl_picker_date_header_selected = 2131886167;
			
			public const int mtrl_picker_date_header_title = 2131886168;
			
			public const int mtrl_picker_date_header_unselected = 2131886169;
			
			public const int mtrl_picker_day_of_week_column_header = 2131886170;
			
			public const int mtrl_picker_invalid_format = 2131886171;
			
			public const int mtrl_picker_invalid_format_example = 2131886172;
			
			public const int mtrl_picker_invalid_format_use = 2131886173;
			
			public const int mtrl_picker_invalid_range = 2131886174;
			
			public const int mtrl_picker_navigate_to_year_description = 2131886175;
			
			public const int mtrl_picker_out_of_range = 2131886176;
			
			public const int mtrl_picker_range_header_only_end_selected = 2131886177;
			
			public const int mtrl_picker_range_header_only_start_selected = 2131886178;
			
			public const int mtrl_picker_range_header_selected = 2131886179;
			
			public const int mtrl_picker_range_header_title = 2131886180;
			
			public const int mtrl_picker_range_header_unselected = 2131886181;
			
			public const int mtrl_picker_save = 2131886182;
			
			public const int mtrl_picker_text_input_date_hint = 2131886183;
			
			public const int mtrl_picker_text_input_date_range_end_hint = 2131886184;
			
			public const int mtrl_picker_text_input_date_range_start_hint = 2131886185;
			
			public const int mtrl_picker_text_input_day_abbr = 2131886186;
			
			public const int mtrl_picker_text_input_month_abbr = 2131886187;
			
			public const int mtrl_picker_text_input_year_abbr = 2131886188;
			
			public const int mtrl_picker_toggle_to_calendar_input_mode = 2131886189;
			
			public const int mtrl_picker_toggle_to_day_selection = 2131886190;
			
			public const int mtrl_picker_toggle_to_text_input_mode = 2131886191;
			
			public const int mtrl_picker_toggle_to_year_selection = 2131886192;
			
			public const int navigation_drawer_close = 2131886377;
			
			public const int navigation_drawer_open = 2131886378;
			
			public const int network_activity_no_connectivity = 2131886193;
			
			public const int open_drawer = 2131886194;
			
			public const int open_drawer_dropdown = 2131886195;
			
			public const int password_toggle_content_description = 2131886196;
			
			public const int path_password_eye = 2131886197;
			
			public const int path_password_eye_mask_strike_through = 2131886198;
			
			public const int path_password_eye_mask_visible = 2131886199;
			
			public const int path_password_strike_through = 2131886200;
			
			public const int request_activity_title = 2131886201;
			
			public const int request_attachment_generic_unknown_app = 2131886202;
			
			public const int request_dialog_body_unsaved_changes = 2131886203;
			
			public const int request_dialog_button_label_cancel = 2131886204;
			
			public const int request_dialog_button_label_delete = 2131886205;
			
			public const int request_dialog_title_unsaved_changes = 2131886206;
			
			public const int request_email_entry_hint = 2131886207;
			
			public const int request_error_create_request = 2131886208;
			
			public const int request_error_load_comments = 2131886209;
			
			public const int request_file_attachment_download_in_progress = 2131886210;
			
			public const int request_list_activity_title = 2131886211;
			
			public const int request_list_empty_start_conversation = 2131886212;
			
			public const int request_list_empty_text = 2131886213;
			
			public const int request_list_error_message = 2131886214;
			
			public const int request_list_fragment_error_message = 2131886215;
			
			public const int request_list_me = 2131886216;
			
			public const int request_list_re = 2131886217;
			
			public const int request_list_ticket_closed = 2131886218;
			
			public const int request_menu_button_label_add_attachments = 2131886219;
			
			public const int request_menu_button_label_send = 2131886220;
			
			public const int request_message_date_today = 2131886221;
			
			public const int request_message_date_yesterday = 2131886222;
			
			public const int request_message_entry_hint = 2131886223;
			
			public const int request_message_inline_image_title_format = 2131886224;
			
			public const int request_message_status_delivered = 2131886225;
			
			public const int request_messages_status_error = 2131886226;
			
			public const int request_name_entry_hint = 2131886227;
			
			public const int request_retry_dialog_delete_message = 2131886228;
			
			public const int request_retry_dialog_retry = 2131886229;
			
			public const int request_system_message_closed_ticket = 2131886230;
			
			public const int request_toolbar_last_reply = 2131886231;
			
			public const int request_write_a_message = 2131886232;
			
			public const int retry_view_button_label = 2131886233;
			
			public const int search_menu_title = 2131886234;
			
			public const int sections_list_fragment_error_message = 2131886235;
			
			public const int status_bar_notification_info_overflow = 2131886236;
			
			public const int strBottomLine = 2131886237;
			
			public const int support_activity_title = 2131886238;
			
			public const int support_articles_list_fragment_error_message = 2131886239;
			
			public const int support_articles_list_fragment_no_articles_found = 2131886240;
			
			public const int support_categories_list_fragment_error_message = 2131886241;
			
			public const int support_conversations_menu = 2131886242;
			
			public const int support_help_search_no_results_label = 2131886243;
			
			public const int support_help_see_all_articles_label = 2131886244;
			
			public const int support_help_see_all_n_articles_label = 2131886245;
			
			public const int support_sections_list_fragment_error_message = 2131886246;
			
			public const int view_article_attachments_error = 2131886247;
			
			public const int view_article_html_body = 2131886248;
			
			public const int view_article_seperator = 2131886249;
			
			public const int view_article_vote_prompt = 2131886250;
			
			public const int zch_chat_comment_acknowledgement = 2131886251;
			
			public const int zch_chat_comment_composer_hint = 2131886252;
			
			public const int zch_chat_ended = 2131886253;
			
			public const int zch_chat_handover_message_selection = 2131886254;
			
			public const int zch_chat_rating_comment_action_label = 2131886255;
			
			public const int zch_chat_rating_comment_prompt_message = 2131886256;
			
			public const int zch_chat_rating_label_bad = 2131886257;
			
			public const int zch_chat_rating_label_good = 2131886258;
			
			public const int zch_chat_rating_request_prompt = 2131886259;
			
			public const int zch_chat_transcript_email_prompt = 2131886260;
			
			public const int zch_chat_transcript_prompt = 2131886261;
			
			public const int zch_chat_transcript_request_confirmation = 2131886262;
			
			public const int zch_chat_welcome_message_handover = 2131886263;
			
			public const int zch_contact_option_chat_with_us = 2131886264;
			
			public const int zch_end_chat = 2131886265;
			
			public const int zch_member_join = 2131886266;
			
			public const int zch_member_leave = 2131886267;
			
			public const int zch_offline_form_completion_acknowledgement = 2131886268;
			
			public const int zch_offline_form_introduction_message = 2131886269;
			
			public const int zch_offline_form_message_field_prompt = 2131886270;
			
			public const int zch_offline_form_message_prompt = 2131886271;
			
			public const int zch_offline_form_welcome_message = 2131886272;
			
			public const int zch_offline_message = 2131886273;
			
			public const int zch_pre_chat_department_field_message = 2131886274;
			
			public const int zch_pre_chat_email_field_hint = 2131886275;
			
			public const int zch_pre_chat_email_field_invalid_message = 2131886276;
			
			public const int zch_pre_chat_email_field_message = 2131886277;
			
			public const int zch_pre_chat_introduction_greeting = 2131886278;
			
			public const int zch_pre_chat_introduction_message = 2131886279;
			
			public const int zch_pre_chat_message_acknowledgement = 2131886280;
			
			public const int zch_pre_chat_name_field_hint = 2131886281;
			
			public const int zch_pre_chat_name_field_message = 2131886282;
			
			public const int zch_pre_chat_phone_field_hint = 2131886283;
			
			public const int zch_pre_chat_phone_field_message = 2131886284;
			
			public const int zch_pre_chat_response_accepted_message = 2131886285;
			
			public const int zch_pre_chat_skip_button = 2131886286;
			
			public const int zch_pre_chat_welcome_message = 2131886287;
			
			public const int zch_queue_position = 2131886288;
			
			public const int zch_request_transcript = 2131886289;
			
			public const int syravo_no_connectivity_error = 2131886290;
			
			public const int syravo_retry_button_label = 2131886291;
			
			public const int zs_engine_greeting_message = 2131886292;
			
			public const int zs_engine_message_retry_button = 2131886293;
			
			public const int zs_engine_message_send_error_message = 2131886294;
			
			public const int zs_engine_request_created_conversations_enabled_message = 2131886295;
			
			public const int zs_engine_request_created_conversations_off_message = 2131886296;
			
			public const int zs_engine_request_created_request_list_button = 2131886297;
			
			public const int zs_engine_request_creation_email_invalid_message = 2131886298;
			
			public const int zs_engine_request_creation_email_prompt_hint = 2131886299;
			
			public const int zs_engine_request_creation_email_prompt_message = 2131886300;
			
			public const int zs_engine_request_creation_email_validation_failed_message = 2131886301;
			
			public const int zs_general_contact_us_button_label_accessibility = 2131886302;
			
			public const int zs_general_referrer_logo_label_accessibility = 2131886303;
			
			public const int zs_help_center_content_loaded_accessibility = 2131886304;
			
			public const int zs_help_center_search_loaded_accessibility = 2131886305;
			
			public const int zs_request_announce_comment_created_accessibility = 2131886306;
			
			public const int zs_request_announce_comment_failed_accessibility = 2131886307;
			
			public const int zs_request_announce_comments_loaded_accessibility = 2131886308;
			
			public const int zs_request_attachment_carousel_attachment_accessibility = 2131886309;
			
			public const int zs_request_attachment_carousel_remove_attachment_accessibility = 2131886310;
			
			public const int zs_request_attachment_indicator_accessibility = 2131886311;
			
			public const int zs_request_attachment_indicator_n_attachments_selected_accessibility = 2131886312;
			
			public const int zs_request_attachment_indicator_no_attachments_selected_accessibility = 2131886313;
			
			public const int zs_request_attachment_indicator_one_attachments_selected_accessibility = 2131886314;
			
			public const int zs_request_contact_option_leave_a_message = 2131886315;
			
			public const int zs_request_list_content_load_failed_accessibility = 2131886316;
			
			public const int zs_request_list_content_loaded_accessibility = 2131886317;
			
			public const int zs_request_list_content_loaded_empty_accessibility = 2131886318;
			
			public const int zs_request_list_content_loading_accessibility = 2131886319;
			
			public const int zs_request_message_agent_file_accessibility = 2131886320;
			
			public const int zs_request_message_agent_image_accessibility = 2131886321;
			
			public const int zs_request_message_agent_sent_accessibility = 2131886322;
			
			public const int zs_request_message_agent_text_accessibility = 2131886323;
			
			public const int zs_request_message_user_error_accessibility = 2131886324;
			
			public const int zs_request_message_user_file_accessibility = 2131886325;
			
			public const int zs_request_message_user_image_accessibility = 2131886326;
			
			public const int zs_request_message_user_sent_accessibility = 2131886327;
			
			public const int zs_request_message_user_text_accessibility = 2131886328;
			
			public const int zs_request_toolbar_accessibility = 2131886329;
			
			public const int zs_view_article_error = 2131886330;
			
			public const int zs_view_article_loaded_accessibility = 2131886331;
			
			public const int zs_view_article_loading_title = 2131886332;
			
			public const int zs_view_article_vote_no_accessibility = 2131886333;
			
			public const int zs_view_article_vote_no_remove_accessibility = 2131886334;
			
			public const int zs_view_article_vote_yes_accessibility = 2131886335;
			
			public const int zs_view_article_vote_yes_remove_accessibility = 2131886336;
			
			public const int zs_view_article_voted_failed_accessibility_announce = 2131886337;
			
			public const int zs_view_article_voted_no_accessibility_announce = 2131886338;
			
			public const int zs_view_article_voted_yes_accessibility_announce = 2131886339;
			
			public const int zui_attachment_indicator_accessibility = 2131886340;
			
			public const int zui_attachment_indicator_n_attachments_selected_accessibility = 2131886341;
			
			public const int zui_attachment_indicator_no_attachments_selected_accessibility = 2131886342;
			
			public const int zui_attachment_indicator_one_attachments_selected_accessibility = 2131886343;
			
			public const int zui_bot_label = 2131886344;
			
			public const int zui_button_label_no = 2131886345;
			
			public const int zui_button_label_yes = 2131886346;
			
			public const int zui_cell_text_suggested_article_header = 2131886347;
			
			public const int zui_cell_text_suggested_articles_header = 2131886348;
			
			public const int zui_default_bot_name = 2131886349;
			
			public const int zui_dialog_email_error = 2131886350;
			
			public const int zui_dialog_email_hint = 2131886351;
			
			public const int zui_failed_message_copy = 2131886352;
			
			public const int zui_failed_message_delete = 2131886353;
			
			public const int zui_failed_message_retry = 2131886354;
			
			public const int zui_hint_type_message = 2131886355;
			
			public const int zui_label_connecting = 2131886356;
			
			public const int zui_label_dialog_delete_btn = 2131886357;
			
			public const int zui_label_dialog_retry_btn = 2131886358;
			
			public const int zui_label_failed = 2131886359;
			
			public const int zui_label_reconnecting = 2131886360;
			
			public const int zui_label_reconnecting_failed = 2131886361;
			
			public const int zui_label_send = 2131886362;
			
			public const int zui_label_sent = 2131886363;
			
			public const int zui_label_tap_retry = 2131886364;
			
			public const int zui_message_log_article_opened_formatter = 2131886365;
			
			public const int zui_message_log_article_suggestion_message = 2131886366;
			
			public const int zui_message_log_attachment_sending_failed = 2131886367;
			
			public const int zui_message_log_default_visitor_name = 2131886368;
			
			public const int zui_message_log_message_attachment_type_not_supported = 2131886369;
			
			public const int zui_message_log_message_attachments_not_supported = 2131886370;
			
			public const int zui_message_log_message_failed_to_send = 2131886371;
			
			public const int zui_message_log_message_file_exceeds_max_size = 2131886372;
			
			public const int zui_message_log_transfer_option_selection_formatter = 2131886373;
			
			public const int zui_retry_button_label = 2131886374;
			
			public const int zui_toolbar_title = 2131886375;
			
			public const int zui_unable_open_file = 2131886376;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			public const int AppTheme = 2131951616;
			
			public const int DialogTheme = 2131951617;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Xml {
			
			public const int file_paths = 2132082688;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
