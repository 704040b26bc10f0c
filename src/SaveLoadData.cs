/*
 * Saves and loads GameSaveData as a binary file in the persistent data folder. Both directions use
 * a BinaryFormatter with the same custom binder. Load falls back to a new default object when no
 * file exists.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class SaveLoadData {

	private static string dataPath = Application.persistentDataPath + "/";

	public static void Save(GameSaveData data) {
		if(!File.Exists(dataPath)) {
			// CreateDirectory does nothing if the folder already exists.
			Directory.CreateDirectory(dataPath);
		}

		// FileMode.Create replaces any existing save with the new data.
		Stream s = File.Open(dataPath + @"SaveData.game", FileMode.Create);

		BinaryFormatter bf = new BinaryFormatter();
		bf.Binder = new VersionDeserializationBinder();

		bf.Serialize(s, data);
		s.Close();
		Debug.Log("Game Data saved.");
	}

	public static GameSaveData Load() {
		GameSaveData result = new GameSaveData();

		if(File.Exists(dataPath + @"SaveData.game")) {
			Stream s = File.Open(dataPath + @"SaveData.game", FileMode.Open);
			try {
				BinaryFormatter bf = new BinaryFormatter();
				bf.Binder = new VersionDeserializationBinder();
				result = (GameSaveData)bf.Deserialize(s);
			} finally {
				s.Close();
			}
			Debug.Log("Game data loaded.");
		} else {
			Debug.Log("No save data found.  Default values used.");
		}

		return result;
	}
	
}
