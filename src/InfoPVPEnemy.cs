using UnityEngine;

// Hiển thị bảng thông tin PVP với các đội hình

public class InfoPVPEnemy {

	public string UseID;
	public string Usename;
	public int Rank;
	public int Level;
	public string Country;
	public string Avartar;

	/// <summary>
	/// Plain data holder for an opponent; every value is stored exactly as passed.
	/// </summary>
	public InfoPVPEnemy(string UseID,string Usename, int Rank, int Level, string Country,string Avartar){
		this.UseID = UseID;
		this.Usename = Usename;
		this.Rank = Rank;
		this.Level = Level;
		this.Country = Country;
		this.Avartar = Avartar;

	}

}
