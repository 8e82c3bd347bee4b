/*
 * Holds shared strings as public static fields: category and action labels with a GA prefix, two
 * identifiers that start empty, and three tag strings. None is const or readonly, so any code may
 * overwrite one at run time, and every later reader sees the new value.
 */
using UnityEngine;
using System;

public class Constants {
	public static string  GA_CATEGORY_TYPE_GAMEPLAY  = "Gameplay";
	public static string  GA_CATEGORY_TYPE_FEEDBACK  = "Feedback";
	public static string  GA_CATEGORY_TYPE_LEVELP_ROGRESSION  = "Level Progression";
	public static string  GA_CATEGORY_TYPE_CHARACTER  = "Character";
	public static string  GA_CATEGORY_TYPE_HUD  = "Hud Elements";
	public static string  GA_CATEGORY_TYPE_GAMEPLAY_CLOSET = "Gameplay Closet";
	public static string  GA_CATEGORY_TYPE_ENGAGEMENT = "Engagement";
	public static string  GA_CATEGORY_TYPE_MONETIZATION = "Monetization";
	public static string  GA_CATEGORY_TYPE_CROSSPROMO = "Cross Promotion";
	public static string  GA_CATEGORY_TYPE_NETWORKING = "Networking";
	public static string  GA_CATEGORY_TYPE_IAP = "IAP";
	public static string  GA_CATEGORY_TYPE_CPX = "CrossPromoX";


	/// <summary>
	/// Field names and text differ in places. For example, GA_ACTION_TYPE_FEEDBACK holds "Click
	/// Feedback Button", and readers get that text, not the field name.
	/// </summary>
	public static string  GA_ACTION_TYPE_CLICK_BUTTON = "Click Button" ;
	public static string  GA_ACTION_TYPE_FEEDBACK = "Click Feedback Button" ;
	public static string  GA_ACTION_TYPE_IAP_STORE = "IAP Store Button" ;
	public static string  GA_ACTION_TYPE_IAP_STORE_CLICKS = "IAP Store Button Clicks" ;
	public static string  GA_ACTION_TYPE_IAP_STORE_PURCHASED= "IAP Store Button Purchases" ;
	public static string  GA_ACTION_TYPE_IAP_PURCHASE = "Purchase Dialog" ;
	public static string  GA_ACTION_TYPE_IAP_SUCCESS = "Purchase Successful" ;
	public static string  GA_ACTION_TYPE_SHARE = "Share" ;
	public static string  GA_ACTION_TYPE_AD_REQUESTED = "Ad Requested";
	public static string  GA_ACTION_TYPE_AD_SHOWCALL = "Ad Show Call";
	public static string  GA_ACTION_TYPE_AD_FAILED = "Ad Failed";
	public static string  GA_ACTION_TYPE_AD_SERVED = "Ad Served";
	public static string  GA_ACTION_TYPE_AD_CLICKED = "Ad Clicked";
	public static string  GA_ACTION_TYPE_BUTTON = "Button" ;


	/// <summary>
	/// Both start as String.Empty, so code that reads them before they are assigned gets an empty
	/// string rather than null.
	/// </summary>
	public static String APP_ID = String.Empty;
	public static String GOOGLE_PROJECT_NUMBER = String.Empty;

	/// <summary>
	/// These are plain strings with no logic of their own; any change to their text changes the
	/// value every reader receives.
	/// </summary>
	public static string DAILY_BONUS_TAG="isDailyBonusActive";
	public static string TICKET_TIMER_TAG="isTicketTimer";
	public static string INACTIVE_TAG="isInActiveSession";
	
}
