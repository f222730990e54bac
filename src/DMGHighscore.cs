/*
 * Holds one high-score record: three name strings and five integers (Score, Souls and three Tmp
 * values), each behind a public get/set property with no checks. The class is marked Serializable
 * and the file imports XmlSerializer, and XML serialization works only through public read/write
 * properties like these.
 */
using System;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace Damage
{
	[Serializable]
	public class DMGHighscore
	{
		#region Private Members
		/// <summary>
		/// Until assigned, the names are null and the integers are 0. No property enforces a range,
		/// so negative or duplicate scores are kept as given.
		/// </summary>
		private string memberName;
		private string memberName2;
		private string memberName3;
		private int memberScore;
		private int memberSouls;
		private int memberTmp;
		private int memberTmp2;
		private int memberTmp3;
		#endregion

		#region Properties
		public string Name
		{
			get { return memberName; }
			set { memberName = value; }
		}

		public string Name2
		{
			get { return memberName2; }
			set { memberName2 = value; }
		}

		public string Name3
		{
			get { return memberName3; }
			set { memberName3 = value; }
		}

		public int Score
		{
			get { return memberScore; }
			set { memberScore = value; }
		}

		public int Souls
		{
			get { return memberSouls; }
			set { memberSouls = value; }
		}

		public int Tmp
		{
			get { return memberTmp; }
			set { memberTmp = value; }
		}

		public int Tmp2
		{
			get { return memberTmp2; }
			set { memberTmp2 = value; }
		}

		public int Tmp3
		{
			get { return memberTmp3; }
			set { memberTmp3 = value; }
		}
		#endregion



	}
}
