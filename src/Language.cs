/*
 * Holds language display names as string constants, which are compared against
 * Localization.language; LocalizationFontChange treats ENGLISH as the language that needs no font
 * change.
 */
using UnityEngine;

public class Language {
	
	//consts describing different languages
	public const string ENGLISH 		=	"English";
	public const string POLISH 			=	"Polish";
	public const string KOREAN 			=	"Korean";
	public const string FRENCH 			=	"French";
	public const string JAPANESE 		=	"Japanese";
	public const string CHINESE 		= 	"Chinese";
	public const string SPANISH			=	"Spanish";
	public const string MEXICAN_SPANISH	=	"Mexican Spanish";
	public const string RUSSIAN			=	"Russian";
	public const string GERMAN			=	"German";
	public const string PORTUGUESE		=	"Portuguese";
	public const string PORTUGESE_BRAZIL=	"Portugese (Brazil)";
	public const string ITALIAN			=	"Italian";
}
