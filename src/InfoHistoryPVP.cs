using UnityEngine;

/// <summary>
/// One match entry: opponent name, rank, country and the outcome flags read by SetHistory.
/// </summary>
public class InfoHistoryPVP {

	public string nameComperit;
	public int rankComperit;
	public string countryComperit;
	public int victory;
	public int isAttack;

	/// <summary>
	/// A plain object built with new, not a component.
	/// </summary>
	public InfoHistoryPVP(string nameComperit, int rankComperit, string countryComperit, int victory, int isAttack){
		this.nameComperit = nameComperit;
		this.rankComperit = rankComperit;
		this.countryComperit = countryComperit;
		this.victory = victory;
		this.isAttack = isAttack;
	}
}
