/*
 * Builds the content of a geography pairing game from two resource assets that the static
 * constructor loads once: countries grouped by topic, and states. GetDirectory turns a topic's
 * entries into rows of localized name, capital and flag. Cards deals pairs of cards that share an
 * answer id, reading topic, level, zone and grid size from GeoController on every get.
 * GetRandomIndex draws from a slice of the list chosen by zone, and SetValues fills each pair with
 * the two facets the level asks for.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Geo
{
	public static class GeoGenerator
	{
		/// <summary>
		/// Each country is stored twice: in its continent's list and in World.
		/// </summary>
		private static Dictionary<TypeTopic, List<ConfigCountry>> _countries;
		private static List<ConfigState> _states;

		private enum TypePair
		{
			NameCapital,
			NameFlag,
			CapitalFlag
		}

		public const string PathResourcesConfigsCountries = "Countries";
		public const string PathResourcesConfigsStates = "States";

		static GeoGenerator()
		{
			_countries = new Dictionary<TypeTopic, List<ConfigCountry>>();
			_states = new List<ConfigState>();
			ConfigCountries countries = Resources.Load<ConfigCountries>(PathResourcesConfigsCountries);
			// Every enum value gets a list before any country is added, so indexing by any topic
			// finds a list, possibly empty.
			foreach (TypeTopic topic in Enum.GetValues(typeof(TypeTopic)))
			{
				_countries[topic] = new List<ConfigCountry>();
			}
			foreach (ConfigCountry country in countries.Countries)
			{
				_countries[country.Continent.ToTypeTopic()].Add(country);
				_countries[TypeTopic.World].Add(country);
			}

			ConfigStates states = Resources.Load<ConfigStates>(PathResourcesConfigsStates);
			states.States.ForEach(s => _states.Add(s));
		}

		public static List<ConfigElement> GetDirectory(TypeTopic topic)
		{
			List<ConfigElement> result = new List<ConfigElement>();
			switch (topic)
			{
				// States come from their own list with state-specific localization terms; every
				// other topic reads the country list for that key.
				case TypeTopic.States:
					_states.ForEach(s => result.Add(new ConfigElement { Name = I2.Loc.ScriptLocalization.Get(s.Name.ToTermState()), Capital = I2.Loc.ScriptLocalization.Get(s.Capital.ToTermStateCapital()), Flag = s.Flag }));
					break;
				default:
					_countries[topic].ForEach(c => result.Add(new ConfigElement { Name = I2.Loc.ScriptLocalization.Get(c.Name.ToTermCountry()), Capital = I2.Loc.ScriptLocalization.Get(c.Capital.ToTermCapital()), Flag = c.Flag }));
					break;
			}
			return result;
		}

		public static List<ConfigCard> Cards
		{
			get
			{
				List<ConfigCard> result = new List<ConfigCard>();
				// Each pass adds two cards, so a 4 by 3 grid takes six passes to reach 12 cards.
				while (result.Count < GeoController.Size.X * GeoController.Size.Y)
				{
					int answer;
					string termName;
					string termCapital;
					Sprite flag;
					do
					{
						switch (GeoController.Topic)
						{
							case TypeTopic.States:
								ConfigState state = _states[GetRandomIndex()];
								answer = state.Id;
								termName = state.Name.ToTermState();
								termCapital = state.Capital.ToTermStateCapital();
								flag = state.Flag;
								break;
							default:
								ConfigCountry country = _countries[GeoController.Topic][GetRandomIndex()];
								answer = country.Id;
								termName = country.Name.ToTermCountry();
								termCapital = country.Capital.ToTermCapital();
								flag = country.Flag;
								break;
						}
					}
					while (result.Find(c => c.Answer == answer) != null);
					ConfigCard first = new ConfigCard();
					ConfigCard second = new ConfigCard();
					first.Answer = answer;
					second.Answer = answer;
					TypePair type;
					// Levels 0 to 11 repeat the three pair kinds in a fixed order; any other level
					// throws.
					switch (GeoController.Level)
					{
						case 0:
							type = TypePair.NameCapital;
							break;
						case 1:
							type = TypePair.NameFlag;
							break;
						case 2:
							type = TypePair.CapitalFlag;
							break;
						case 3:
							type = TypePair.NameCapital;
							break;
						case 4:
							type = TypePair.CapitalFlag;
							break;
						case 5:
							type = TypePair.NameFlag;
							break;
						case 6:
							type = TypePair.NameCapital;
							break;
						case 7:
							type = TypePair.NameFlag;
							break;
						case 8:
							type = TypePair.NameCapital;
							break;
						case 9:
							type = TypePair.CapitalFlag;
							break;
						case 10:
							type = TypePair.NameFlag;
							break;
						case 11:
							type = TypePair.CapitalFlag;
							break;
						default:
							throw new Exception("Unknown Level Id: " + GeoController.Level);
					}

					SetValues(first, second, type, termName, termCapital, flag);
					result.Add(first);
					result.Add(second);
				}
				return result;
			}
		}

		/// <summary>
		/// The first card always gets a text term (name or capital); the second gets either a
		/// capital term or the flag sprite, and its other value field is left unset.
		/// </summary>
		private static void SetValues(ConfigCard first, ConfigCard second, TypePair type, string termName, string termCapital, Sprite flag)
		{
			switch (type)
			{
				case TypePair.NameCapital:
					first.ValueTerm = termName;
					first.TypeValue = ConfigCard.Type.Name;
					second.ValueTerm = termCapital;
					second.TypeValue = ConfigCard.Type.Capital;
					break;
				case TypePair.NameFlag:
					first.ValueTerm = termName;
					first.TypeValue = ConfigCard.Type.Name;
					second.ValueSprite = flag;
					second.TypeValue = ConfigCard.Type.Flag;
					break;
				case TypePair.CapitalFlag:
					first.ValueTerm = termCapital;
					first.TypeValue = ConfigCard.Type.Capital;
					second.ValueSprite = flag;
					second.TypeValue = ConfigCard.Type.Flag;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Zones 0 to 4 each cover a slice about 27 percent of the list wide, starting 20 points
		/// later each time, so neighbours overlap; zones 5 to 8 grow from index 0. With count 50,
		/// zone 1 gives Range(10, 24), that is indices 10 to 23, since the int overload excludes
		/// its maximum.
		/// </summary>
		private static int GetRandomIndex()
		{
			// Uses the same list Cards indexes into, so the index is always in range for it.
			int count = GeoController.Topic == TypeTopic.States ? _states.Count : _countries[GeoController.Topic].Count;
			switch (GeoController.Zone)
			{
				case 0:
					return Random.Range(0, Mathf.CeilToInt(count * 0.27f));
				case 1:
					return Random.Range(Mathf.FloorToInt(count * 0.2f), Mathf.CeilToInt(count * 0.47f));
				case 2:
					return Random.Range(Mathf.FloorToInt(count * 0.4f), Mathf.CeilToInt(count * 0.67f));
				case 3:
					return Random.Range(Mathf.FloorToInt(count * 0.6f), Mathf.CeilToInt(count * 0.87f));
				case 4:
					// With count 50 this draws 40 to 53, and the modulo maps 50 to 53 back onto
					// indices 0 to 3.
					return Random.Range(Mathf.FloorToInt(count * 0.8f), Mathf.CeilToInt(count * 1.07f)) % count;
				case 5:
					return Random.Range(0, Mathf.CeilToInt(count * 0.4f));
				case 6:
					return Random.Range(0, Mathf.CeilToInt(count * 0.6f));
				case 7:
					return Random.Range(0, Mathf.CeilToInt(count * 0.8f));
				case 8:
					return Random.Range(0, count);
				default:
					throw new Exception("Unknown Zone Id: " + GeoController.Zone);
			}
		}
	}
}
