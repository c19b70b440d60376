/*
 * Hands out the two fonts set in the inspector and loads Gimic icons from Resources by id. For
 * example, id 203 loads Textures/Gimic/gimic_203, or gimic_203_off for the off icon.
 */
using UnityEngine;

// フォントやアイコンの取得
public class ResourceManager : Singleton<ResourceManager>
{
	[SerializeField]
	private Font m_Font = null;
	[SerializeField]
	private Font m_EnglishFont = null;

	public Font GetFont()
	{
		return m_Font;
	}

	public Font GetEnglishFont()
	{
		return m_EnglishFont;
	}

	// ギミックのアイコン
	public Sprite GetGimicIconSprite( int gimicId )
	{
		return Resources.Load<Sprite>( "Textures/Gimic/gimic_" + gimicId );
	}

	// ギミックのアイコン(OFF)
	public Sprite GetGimicIconOffSprite( int gimicId )
	{
		return Resources.Load<Sprite>( "Textures/Gimic/gimic_" + gimicId + "_off" );
	}
}
