/*
 * Holds an add-in's name, path and start flag, written by ToString as "Name;Path;True" and read
 * back by LoadFromString.
 */
using System;

namespace Alredor.Common
{
	public class AddIn
	{
		public string Name;
		public string Path;
		public bool Start;

		public AddIn(){}

		public AddIn(string name, string path, bool start)
		{
			Name = name;
			Path = path;
			Start = start;
		}
		
		public override string ToString()
		{
			string startString = bool.FalseString;

			if(Start)
			{
				startString =  bool.TrueString;
			}

			return Name + ";" + Path + ";" + startString;
		}

		public bool LoadFromString(string text)
		{
			bool success = false;

			string[] save = text.Split(';');
			// Any ';' inside name or path breaks the three-part split, so loading fails.
			if(save.Length == 3)
			{
				Name = save[0];
				Path = save[1];
				Start = bool.Parse(save[2]);
				success = true;
			}

			return success;
		}
	}
}
