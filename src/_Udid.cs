/*
 * Keeps the player's options in udid.xml under the persistent data path, through a shared instance
 * built and loaded on first use. load replaces the items with the file's, or with one default item
 * when no file exists. save writes the whole object back.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class _Udid
{
	public class optionItem
	{
		public float bestScore;
		public int character;
		public int gamemoney;
		public int freeheart;
		public int vrcoin;
	}
	
	private static _Udid _ac;
	public static _Udid ac {
		get {
			if(_ac == null){
				_ac = new _Udid();
				_ac.load();
			}
			return _ac;
		}
	}
	
	public optionItem[] _optionItems = new optionItem[]{ new optionItem() };
	
	private static string path {
		get { return Path.Combine(Application.persistentDataPath, "udid.xml"); }
	}
	
	public void load(){
		if(!File.Exists(path)){
			_optionItems = new optionItem[]{ new optionItem() };
			return;
		}
		using(FileStream file = File.OpenRead(path)){
			_optionItems = ((_Udid)new XmlSerializer(typeof(_Udid)).Deserialize(file))._optionItems;
		}
	}
	public void save(){
		// Creates the folder first, so that a save on a fresh path still succeeds.
		Directory.CreateDirectory(Application.persistentDataPath);
		using(FileStream file = File.Create(path)){
			new XmlSerializer(typeof(_Udid)).Serialize(file, this);
		}
	}
}
