/*
 * Shows a short localized notice and fades it out. Start chooses the text from the type field,
 * with type 20 using a caller-supplied string instead. displaytextMesh then calls itself every 0.1
 * seconds, lowering the alpha of a red tint until the value drops below zero, and at that point it
 * destroys the object.
 */
using System;
using UnityEngine;

public class NotificeController : MonoBehaviour
{
	public tk2dTextMesh textmesh;

	/// <summary>
	/// Current opacity; it starts at 1 and loses 0.06 on each call to displaytextMesh.
	/// </summary>
	private float alpha = 1f;

	/// <summary>
	/// Message selector read once in Start: values 0 to 16 pick a built-in message, and 20 uses
	/// textMessage; any other value leaves the mesh text as it was.
	/// </summary>
	public int type;

	/// <summary>
	/// Shown only when type is 20, and must be set before Start runs.
	/// </summary>
	public string textMessage = "default";

	private void Start()
	{
		// The chain is checked once; each branch chooses between Vietnamese and English by the
		// device language.
		if (this.type == 0)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Chúc mừng bạn cường hóa thành công";
			}
			else
			{
				this.textmesh.text = "Upgrade successfully";
			}
		}
		else if (this.type == 1)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Cường hóa thất bại";
			}
			else
			{
				this.textmesh.text = "Upgrade failured";
			}
		}
		else if (this.type == 2)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Chúc mừng bạn đã nâng cấp sao thành công";
			}
			else
			{
				this.textmesh.text = "Craft successfully";
			}
		}
		else if (this.type == 3)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Bạn hãy bỏ đồ vào";
			}
			else
			{
				this.textmesh.text = "Please pick one item";
			}
		}
		else if (this.type == 4)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Bạn không có đủ đá cường hóa";
			}
			else
			{
				this.textmesh.text = "You don't have enough of stones";
			}
		}
		else if (this.type == 5)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Không thể kết nối mạng!";
			}
			else
			{
				this.textmesh.text = "No internet access!";
			}
		}
		else if (this.type == 6)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Bạn không có đủ vàng";
			}
			else
			{
				this.textmesh.text = "You don't have enough of coins";
			}
		}
		else if (this.type == 7)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Bạn không có đủ kim cương";
			}
			else
			{
				this.textmesh.text = "You don't have enough of diamons";
			}
		}
		else if (this.type == 8)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Tên nhân vật phải có 4 - 10 kí tự";
			}
			else
			{
				this.textmesh.text = "Error! Username must be 4-10 characters (a-b,0-1)";
			}
		}
		else if (this.type == 9)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Xin hãy nhập tên nhân vật trước khi chiến đấu.";
			}
			else
			{
				this.textmesh.text = "Please enter your character's name!";
			}
		}
		else if (this.type == 10)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Tên của bạn chứa kí tự đặc biệt!";
			}
			else
			{
				this.textmesh.text = "Your name have special characters!";
			}
		}
		else if (this.type == 11)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Bạn đã hết số lượt chiến đấu ngày hôm nay.";
			}
			else
			{
				this.textmesh.text = "You have not enough of energy!";
			}
		}
		else if (this.type == 12)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Bạn vẫn còn lượt để chiến đấu";
			}
			else
			{
				this.textmesh.text = "You still have the energy to fight!";
			}
		}
		else if (this.type == 13)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Nhân vật đạt cấp 15 để có thể vào đấu trường.";
			}
			else
			{
				this.textmesh.text = "Your character must have level 15!";
			}
		}
		else if (this.type == 14)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Vật phẩm đã đạt cấp độ tối đa!";
			}
			else
			{
				this.textmesh.text = "This item is max level!";
			}
		}
		else if (this.type == 15)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Có lỗi xảy ra!";
			}
			else
			{
				this.textmesh.text = "Have an error!";
			}
		}
		else if (this.type == 16)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				this.textmesh.text = "Bạn không có đủ mảnh ghép";
			}
			else
			{
				this.textmesh.text = "You don't have enough of pieces";
			}
		}
		else if (this.type == 20)
		{
			this.textmesh.text = this.textMessage;
		}
		// Commits whatever text was set, including the unchanged text when type matches no branch.
		this.textmesh.Commit();
		// The first fade step runs immediately, so the notice appears at alpha 0.94 rather than 1.
		this.displaytextMesh();
	}

	/// <summary>
	/// Self-rescheduling fade step. Example: after n calls alpha is 1 - 0.06n, so call 16 leaves
	/// 0.04 and call 17 leaves -0.02, which destroys the object about 1.6 seconds after Start.
	/// </summary>
	private void displaytextMesh()
	{
		this.alpha -= 0.06f;
		// The next call is scheduled before the alpha check, so the loop keeps running until the
		// object is destroyed.
		base.Invoke("displaytextMesh", 0.1f);
		// Overwrites the mesh colour with pure red on every step, whatever colour it had before.
		this.textmesh.color = new Color(1f, 0f, 0f, this.alpha);
		if (this.alpha < 0f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
