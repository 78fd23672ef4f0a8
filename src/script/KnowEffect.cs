using resource;

namespace script
{
	/// <summary>
	/// A knowledge effect (element of AppData.knowEffect_) that can strike a serial chapter: the
	/// knowledge put into the comic lifts the new chapter's starting parameters.
	/// </summary>
	public class KnowEffect
	{
		public string name_ = string.Empty;
		/// <summary>0 plain (fixed event 84), 1 drawing side (event 86), 2 story side (event 85).</summary>
		public int effectType_;
		/// <summary>Knowledge put into the comic (setting_[3]) that it needs.</summary>
		public int needKnow_;
		/// <summary>It strikes every span_-th chapter.</summary>
		public int span_ = 1;
		/// <summary>Starting parameters (×100) of the chapter it strikes.</summary>
		public int[] addParam_;

		/// <summary>The effects in the order they are tried; index 0 is the plain one.</summary>
		public static KnowEffect[] CreateTable()
		{
			return new KnowEffect[] {
				new KnowEffect { name_ = "知识的积累", effectType_ = 0, needKnow_ = 1, span_ = 3, addParam_ = new int[] { 100, 100, 100, 100, 0 } },
				new KnowEffect { name_ = "画面的魄力", effectType_ = 1, needKnow_ = 2, span_ = 2, addParam_ = new int[] { 300, 0, 200, 0, 0 } },
				new KnowEffect { name_ = "故事的深度", effectType_ = 2, needKnow_ = 3, span_ = 1, addParam_ = new int[] { 0, 300, 0, 200, 0 } },
			};
		}

		/// <summary>Whether the effect applies to the comic's new chapter (serialNum_ + 1).</summary>
		public bool CheckExEffect(Comic com)
		{
			return needKnow_ <= com.setting_[3] && (com.serialNum_ + 1) % span_ == 0;
		}
	}
}
