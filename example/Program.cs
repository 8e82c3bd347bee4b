/*
 * Runs the example as a console program. It parses the options and resolves the saved-progress
 * file, deleting it first under --fresh. It then builds the scene from that file, prints the
 * catalogue sizes and hands each line of standard input to Host.Execute. The loop ends at end of
 * input or when Host.Execute returns false, and PlayerPrefs.Save runs after it in both cases.
 */
using System;
using System.IO;
using UnityEngine;

// The example: builds the game's scene, then reads commands, one a line, from standard input
// (typed, or a script piped in) and runs a frame after each. The player's saved progress (what the
// game keeps in PlayerPrefs) lives in a file, so the next run goes on from there.
public static class Program
{
	public static int Main(string[] args)
	{
		string prefsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
			".dressup-example", "playerprefs.txt");
		bool fresh = false;
		int seed;
		// Options are matched in turn, and an option that takes a value consumes the next
		// argument. Anything unmatched prints the usage and ends the run with exit code 0 for
		// --help and 2 otherwise. That includes --prefs with nothing after it and --seed without
		// an integer after it.
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length)
			{
				prefsFile = args[++i];
			}
			else if (args[i] == "--fresh")
			{
				fresh = true;
			}
			else if (args[i] == "--seed" && i + 1 < args.Length && int.TryParse(args[i + 1], out seed))
			{
				UnityEngine.Random.InitState(seed);
				i++;
			}
			else
			{
				Console.WriteLine("usage: dotnet run --project example [-- [--prefs PATH] [--fresh] [--seed N]]");
				Console.WriteLine("  --prefs PATH  where the saved progress is kept (default ~/.dressup-example/playerprefs.txt)");
				Console.WriteLine("  --fresh       delete the saved progress first, to start as a new player");
				Console.WriteLine("  --seed N      fix the random draws (the mini game's cupcakes, the invite's stage ...)");
				return args[i] == "--help" ? 0 : 2;
			}
		}
		// Made absolute so that a relative --prefs path resolves against the current directory and
		// the printed path is complete.
		prefsFile = Path.GetFullPath(prefsFile);
		if (fresh && File.Exists(prefsFile))
		{
			File.Delete(prefsFile);
		}
		// Creates the folder on the first run and does nothing when the folder already exists.
		Directory.CreateDirectory(Path.GetDirectoryName(prefsFile));
		Console.WriteLine("Saved progress: " + prefsFile + (fresh ? " (started afresh)" : ""));

		Scene.Build(prefsFile);
		GameManager gm = GameManager.Instance;
		Console.WriteLine("Catalogue: " + gm.stagesList.Count + " stages + " + gm.premiumStageList.Count + " premium, " +
			gm.categoryList.Count + " categories, " + gm.charactersList.Count + " characters, items: " +
			gm.gownsList.Count + " gowns, " + gm.shirtsList.Count + " shirts, " + gm.pantsList.Count + " pants, " +
			gm.skirtsList.Count + " skirts, " + gm.swimsuitsList.Count + " swimsuits, " + gm.shoesList.Count + " shoes, " +
			gm.hairsList.Count + " hairs, " + gm.hatsList.Count + " hats, " + gm.bagsList.Count + " bags, " +
			gm.accessoriesList.Count + " accessories, " + gm.jewelleryList.Count + " jewellery");
		bool interactive = !Console.IsInputRedirected;
		Console.WriteLine("Type commands, one a line (help lists them).");
		while (true)
		{
			if (interactive)
			{
				Console.Write("> ");
			}
			string line = Console.ReadLine();
			if (line == null)
			{
				break;
			}
			// With piped input there is no prompt, so each non-blank command is echoed after "> "
			// to keep the transcript readable.
			if (!interactive && line.Trim().Length > 0)
			{
				Console.WriteLine("> " + line.Trim());
			}
			if (!Host.Execute(line))
			{
				break;
			}
		}
		PlayerPrefs.Save();
		return 0;
	}
}
