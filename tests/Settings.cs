/*
 * Tests app settings, localisation, project info and SimpleJSON arrays against files in the build
 * output. Parallel runs are off because the tests share static state and rewrite am_project.txt.
 * The nested Fresh context loads private copies of UnityEngine and Assembly-CSharp and sets one
 * static enum field first. It then reaches game statics by reflection, so their initialisers see
 * that value.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using SimpleJSON;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Settings, localised text, project info and JSON, through the files shipped in the build output.
public class Settings
{
	// A fresh copy of the engine stand-in and the game, so that their static constructors run again.
	class Fresh : AssemblyLoadContext
	{
		/// <summary>
		/// The context is collectible. The field is set on the fresh UnityEngine copy only, and
		/// this must happen before Call so that game statics read it on first use.
		/// </summary>
		public Fresh(string type, string field, string value) : base(true)
		{
			FieldInfo f = Load("UnityEngine").GetType("UnityEngine." + type).GetField(field);
			f.SetValue(null, Enum.Parse(f.FieldType, value));
		}

		Assembly Load(string name) { return LoadFromAssemblyName(new AssemblyName(name)); }

		protected override Assembly Load(AssemblyName name)
		{
			// Returning null hands every other assembly to the default context, so framework types
			// stay shared.
			bool own = name.Name == "UnityEngine" || name.Name == "Assembly-CSharp";
			return own ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
		}

		public object Call(string type, string method, params object[] args)
		{
			Type t = Load("Assembly-CSharp").GetType(type);
			// A "get_" name reads the static property after the prefix; for example,
			// "get_Language" reads Language. Any other name is invoked as a static method with
			// args.
			return method.StartsWith("get_") ? t.GetProperty(method.Substring(4)).GetValue(null) : t.GetMethod(method).Invoke(null, args);
		}
	}

	[Fact]
	public void AppSettingsReadsTheBuildAndChoosesTheLanguage()
	{
		Assert.True(AppSettings.Banner);
		Assert.Equal("com.example.runner", AppSettings.Bundle);
		Assert.Equal(1920 * 0.84f, AppSettings.ScreenHeight);
		Assert.Equal("Russian", new Fresh("Application", "systemLanguage", "Russian").Call("AppSettings", "get_Language").ToString());
		// A language other than Russian, here German, is expected to fall back to English.
		Assert.Equal("English", new Fresh("Application", "systemLanguage", "German").Call("AppSettings", "get_Language").ToString());
	}

	[Fact]
	public void LocalizatorGivesTheTextOfTheLanguageOrTheKey()
	{
		Assert.Equal("Очки", new Fresh("Application", "systemLanguage", "Russian").Call("Localizator", "GetString", "Scores"));
		Assert.Equal("Scores", Localizator.GetString("Scores"));
		Assert.Equal("Missing", Localizator.GetString("Missing"));
	}

	[Fact]
	public void ProjectInfoReadsTheFilesAndWritesTheOrientationBack()
	{
		string path = Application.streamingAssetsPath + "/am_project.txt";
		string written = "{\n\t\"project_info\":{\n\t\t\"available_languages\":[ \"EN\", \"RU\" ],\n\t\t\"orientation\":\"portrait\"\n\t}\n}";
		// Reading AvailableLanguages in a fresh context writes the current orientation into the
		// file. The portrait run then restores it.
		new Fresh("Screen", "orientation", "LandscapeLeft").Call("ProjectInfo", "get_AvailableLanguages");
		Assert.Equal(written.Replace("portrait", "landscape"), File.ReadAllText(path));
		new Fresh("Screen", "orientation", "Portrait").Call("ProjectInfo", "get_AvailableLanguages");
		Assert.Equal(written, File.ReadAllText(path));
		Assert.Equal(new[] { SystemLanguage.English, SystemLanguage.Russian }, ProjectInfo.AvailableLanguages);
		Assert.Equal("com.example.runner.full\nrunner_full\nios\nLanguages:\n\tEnglish\npaid\nTrue", ProjectInfo.Builds[1].ToString());
	}

	[Fact]
	public void JsonArrayParsesReadsWritesRemovesPrintsAndSerializes()
	{
		JSONArray array = JSON.Parse("{\"a\": [\"x\", 2, true]}")["a"].AsArray;
		Assert.Equal(3, array.Count);
		Assert.Equal("2", (string)array[1]);
		Assert.True(array[2].AsBool);
		// An index past the end yields a lazy creator whose string value is null.
		Assert.IsType<JSONLazyCreator>(array[7]);
		Assert.Null((string)array[7]);
		// Index -1 appends.
		array[-1] = "y";
		array[0] = "z";
		Assert.Equal("[ \"z\", \"2\", \"true\", \"y\" ]", array.ToString());
		Assert.Equal("true", (string)array.Remove(2));
		Assert.Null(array.Remove(9));
		Assert.Equal("[ \n   \"z\", \n   \"2\", \n   \"y\"\n]", array.ToString(""));
		MemoryStream stream = new MemoryStream();
		array.Remove(array[1]);
		array.Serialize(new BinaryWriter(stream));
		Assert.Equal(new byte[] { 1, 2, 0, 0, 0, 3, 1, (byte)'z', 3, 1, (byte)'y' }, stream.ToArray());
	}
}
