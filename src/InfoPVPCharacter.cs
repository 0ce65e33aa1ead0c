/*
 * Holds one character's PVP setup: level, character id, three talent arrays, and parallel unit and
 * skill index and level arrays.
 */
using UnityEngine;

//Hiển thị bảng tin PVP của nhân vật
public class InfoPVPCharacter{
	public int level;
	public int idCha;
	public int[] Talent1;
	public int[] Talent2;
	public int[] Talent3;
	public int[] indexUnit;
	public int[] LevelUnit;
	public int[] indexSkill;
	public int[] LevelSkill;

	/// <summary>
	/// Create stores the given arrays by reference, so later changes to the caller's arrays show up
	/// here.
	/// </summary>
	public static InfoPVPCharacter Create(int level, int idCha, int[] Talent1, int[] Talent2, 
		int[] Talent3, int[] indexUnit, int[] LevelUnit, int[] indexSkill, int[] LevelSkill){
		return new InfoPVPCharacter (){level = level, idCha = idCha, Talent1 = Talent1, Talent2 = Talent2,
			Talent3 = Talent3, indexUnit = indexUnit, LevelUnit = LevelUnit, indexSkill = indexSkill, LevelSkill = LevelSkill};
	}
}
