using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ValneTix.Common;
using ValneTix.Model.Core;
using log4net;

#pragma warning disable CS1591

namespace ValneTix.Model.Repository
{
	/// <summary>
	/// Provides methods for defining the default database on first install.
	/// </summary>
	public static class DatabaseDefaults
	{
		/// <summary>
		/// Performs initial population of the database.
		/// </summary>
		public static void Populate()
		{
			// Countries are created first because each authority looks up its country by
			// abbreviation in the same unit of work.
			using (IUnitOfWork uow = IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork())
			{
				CreateCountries(uow);
				CreateAuthorities(uow);
			}
		}

		/// <summary>
		/// Updates the database.
		/// </summary>
		public static void Update()
		{
			// Same order as Populate: authorities resolve their country from rows that
			// UpdateCountries may have just created.
			using (IUnitOfWork uow = IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork())
			{
				UpdateCountries(uow);
				UpdateAuthorities(uow);
			}
		}

		/// <summary>
		/// Creates the countries.  (See Data/CountryList.xml.)
		/// </summary>
		private static void CreateCountries(IUnitOfWork uow)
		{
			string xmlDataFile = PathManager.LocateDataFile("CountryList.xml");
			
			XmlDocument doc = new XmlDocument();
			doc.Load(xmlDataFile);

			XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
			nsm.AddNamespace("ft", "http://www.valnetix.example");
			XmlNodeList nodes = doc.SelectNodes("/ft:CountryList/ft:Country", nsm);
			if (nodes == null)
			{
				throw new FTException(FTErrorCode.Error_CountryList);
			}

			List<Country> countries = new List<Country>();
			foreach (XmlNode node in nodes)
			{
				if (node.Attributes is not { } attrs)
				{
					throw new FTException(FTErrorCode.Error_CountryList);
				}

				// Get the data for the country.
				//
				string name = attrs["name"].Value;
				string abbr = attrs["abbr"].Value.ToUpper();

				// Only add non-duplicates to the list.
				//
				if (countries.Any(cc => String.Compare(cc.Abbreviation, abbr, StringComparison.OrdinalIgnoreCase) == 0))
				{
					s_log.ErrorFormat("Country with duplicate abbreviation {0}", abbr);
					throw new FTException(FTErrorCode.Error_CountryList);
				}

				Country country = new Country(name, abbr);
				countries.Add(country);
			}

			// Now that we've read all countries, we should save them in the database.
			//
			ICountryRepository repository = IoC.Resolve<ICountryRepository>();
			// All countries go in one transaction, written only after the whole file parsed
			// without error.
			uow.BeginTransaction();
			foreach (Country c in countries)
			{
				repository.Persist(uow, c);
			}
			uow.EndTransaction();
			s_log.InfoFormat("Created {0} countries", countries.Count);
		}

		/// <summary>
		/// Creates the authorities.  (See Data/AuthorityList.xml.)
		/// </summary>
		private static void CreateAuthorities(IUnitOfWork uow)
		{
			string xmlDataFile = PathManager.LocateDataFile("AuthorityList.xml");
			
			XmlDocument doc = new XmlDocument();
			doc.Load(xmlDataFile);

			XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
			nsm.AddNamespace("ft", "http://www.valnetix.example");

			XmlNodeList authorityNodes = doc.SelectNodes("/ft:AuthorityList/ft:Authority", nsm);
			if (authorityNodes == null)
			{
				throw new FTException(FTErrorCode.Error_AuthorityList);
			}

			ICountryRepository countryRepository = IoC.Resolve<ICountryRepository>();
			IAuthorityRepository authorityRepository = IoC.Resolve<IAuthorityRepository>();

			List<Authority> createdAuthorities = new ();

			foreach (XmlNode authorityNode in authorityNodes)
			{
				if (authorityNode.Attributes is not { } attrs)
				{
					throw new FTException(FTErrorCode.Error_AuthorityList);
				}

				// Get the data for the authority.
				//
				string name = attrs["name"].Value;
				string abbr = attrs["abbr"].Value.ToUpper();
				string countryAbbr = attrs["country"].Value.ToUpper();
				// Optional attributes fall back to defaults; present ones must parse, since
				// Boolean.Parse and Int32.Parse throw on bad text.
				bool scratch = true;
				if (attrs["scratch"] != null)
				{
					scratch = Boolean.Parse(attrs["scratch"].Value);
				}
				bool useFIERules = false;
				if (attrs["useFIERules"] != null)
				{
					useFIERules = Boolean.Parse(attrs["useFIERules"].Value);
				}
				bool showFred = false;
				if (attrs["showFred"] != null)
				{
					showFred = Boolean.Parse(attrs["showFred"].Value);
				}
				string defAgeAbbr = string.Empty;
				if (attrs["defAgeAbbr"] != null)
				{
					defAgeAbbr = attrs["defAgeAbbr"].Value.ToUpper();
				}
				string weaponRatings = string.Empty;
				if (attrs["weaponRatings"] != null)
				{
					weaponRatings = attrs["weaponRatings"].Value.ToUpper();
				}
				string refRatings = string.Empty;
				if (attrs["refRatings"] != null)
				{
					refRatings = attrs["refRatings"].Value.ToUpper();
				}

				// Only add non-duplicates to the list.
				//
				if (createdAuthorities.Any(a => String.Compare(a.Abbreviation, abbr, StringComparison.OrdinalIgnoreCase) == 0))
				{
					s_log.ErrorFormat("Authority with duplicate abbreviation {0}", abbr);
					throw new FTException(FTErrorCode.Error_AuthorityList);
				}

				Country country = countryRepository.GetByAbbr(uow, countryAbbr);
				// A missing country is only logged; the authority is still created with a null
				// country.
				if (country == null)
				{
					s_log.InfoFormat("Country '{0}' not found for authority {1}.", countryAbbr, name);
				}

				// When absent, the season ends on 31 August.
				int seasonEndMonth = 8;
				if (attrs["seasonEndMonth"] != null)
				{
					seasonEndMonth = Int32.Parse(attrs["seasonEndMonth"].Value);
				}

				int seasonEndDay = 31;
				if (attrs["seasonEndDay"] != null)
				{
					seasonEndDay = Int32.Parse(attrs["seasonEndDay"].Value);
				}

				Authority auth = new Authority(name, abbr, country, defAgeAbbr, scratch, weaponRatings,
					refRatings, seasonEndMonth, seasonEndDay, useFIERules, showFred);
				createdAuthorities.Add(auth);

				// Persist the new authority and its children within a transaction
				//
				uow.BeginTransaction();
				authorityRepository.Persist(uow, auth);

				CreateDivisions(uow, auth, authorityNode, nsm);
				CreateAgeLimits(uow, auth, authorityNode, nsm);
				CreatePointLists(uow, auth, authorityNode, nsm);
				
				uow.EndTransaction();
			}

			s_log.InfoFormat("Created {0} authorities", createdAuthorities.Count);
		}

		private static void UpdateCountries(IUnitOfWork uow)
		{
			string xmlDataFile = PathManager.LocateDataFile("CountryList.xml");

			XmlDocument doc = new XmlDocument();
			doc.Load(xmlDataFile);

			XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
			nsm.AddNamespace("ft", "http://www.valnetix.example");
			XmlNode? nodeList = doc.SelectSingleNode("/ft:CountryList", nsm);
			if (nodeList == null)
			{
				throw new FTException(FTErrorCode.Error_CountryList);
			}

			int fileRevision = 0;
			// A missing or unparsable revision leaves zero, which forces the update below.
			if (nodeList.Attributes != null && nodeList.Attributes["revision"] != null)
			{
				int.TryParse(nodeList.Attributes["revision"]!.Value, out fileRevision);
			}

			int appRevision = 0;
			IAppSettingRepository appSettingRepository = IoC.Resolve<IAppSettingRepository>();
			AppSetting? settings = appSettingRepository.GetByName(uow, "CountryRevision");
			if (settings != null)
			{
				int.TryParse(settings.Value, out appRevision);
			}

			// If the file has a revision > 0, our database has a revision > 0, and the app revision is newer
			//  than or equal to the file revision, skip this since it's already up to date.
			//
			if (fileRevision != 0 && appRevision != 0 && appRevision >= fileRevision)
			{
				return;
			}

			XmlNodeList? nodes = doc.SelectNodes("/ft:CountryList/ft:Country", nsm);
			if (nodes == null)
			{
				throw new FTException(FTErrorCode.Error_CountryList);
			}

			ICountryRepository repository = IoC.Resolve<ICountryRepository>();
			int updatedCount = 0;
			int createdCount = 0;

			foreach (XmlNode node in nodes)
			{
				if (node.Attributes is not { } attrs)
				{
					throw new FTException(FTErrorCode.Error_CountryList);
				}

				// Get the data for the country and find it in the database, if it exists.
				//
				string name = attrs["name"].Value;
				string abbr = attrs["abbr"].Value.ToUpper();
				bool created = false;
				bool updated = false;

				// Lookup falls back to the name so that a country whose abbreviation changed in
				// the file is updated rather than duplicated.
				Country? country = repository.GetByAbbr(uow, abbr);
				if (country == null)
				{
					country = repository.GetByName(uow, name);
				}
				if (country == null)
				{
					created = true;
					country = new Country(name, abbr);
					createdCount++;
				}
				else
				{
					// Update reports whether anything changed; only changed or new countries are
					// persisted.
					updated = country.Update(name, abbr);
					if (updated)
					{
						updatedCount++;
					}
				}

				uow.BeginTransaction();

				if (created || updated)
				{
					repository.Persist(uow, country);
				}

				uow.EndTransaction();
			}

			// Save the new value to the app settings table
			//
			uow.BeginTransaction();
			if (settings == null)
			{
				settings = new AppSetting("CountryRevision", "");
			}
			settings.Value = fileRevision.ToString();
			appSettingRepository.Persist(uow, settings);
			uow.EndTransaction();

			s_log.InfoFormat("Countries: Updated {0}, created {1}", updatedCount, createdCount);
		}

		private static void UpdateAuthorities(IUnitOfWork uow)
		{
			string xmlDataFile = PathManager.LocateDataFile("AuthorityList.xml");

			XmlDocument doc = new XmlDocument();
			doc.Load(xmlDataFile);

			XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
			nsm.AddNamespace("ft", "http://www.valnetix.example");
			
			XmlNode? nodeList = doc.SelectSingleNode("/ft:AuthorityList", nsm);
			if (nodeList == null)
			{
				throw new FTException(FTErrorCode.Error_AuthorityList);
			}

			int fileRevision = 0;
			if (nodeList.Attributes != null && nodeList.Attributes["revision"] != null)
			{
				int.TryParse(nodeList.Attributes["revision"]!.Value, out fileRevision);
			}

			int appRevision = 0;
			IAppSettingRepository appSettingRepository = IoC.Resolve<IAppSettingRepository>();
			AppSetting? settings = appSettingRepository.GetByName(uow, "AuthRevision");
			if (settings != null)
			{
				int.TryParse(settings.Value, out appRevision);
			}

			// If the file has a revision > 0, our database has a revision > 0, and the app revision is newer
			//  than or equal to the file revision, skip this since it's already up to date.
			//
			if (fileRevision != 0 && appRevision != 0 && appRevision >= fileRevision)
			{
				return;
			}

			XmlNodeList? nodes = doc.SelectNodes("/ft:AuthorityList/ft:Authority", nsm);
			if (nodes == null)
			{
				throw new FTException(FTErrorCode.Error_AuthorityList);
			}

			ICountryRepository countryRepository = IoC.Resolve<ICountryRepository>();
			IAuthorityRepository authorityRepository = IoC.Resolve<IAuthorityRepository>();
			int updatedCount = 0;
			int createdCount = 0;

			foreach (XmlNode node in nodes)
			{
				if (node.Attributes is not { } attrs)
				{
					throw new FTException(FTErrorCode.Error_AuthorityList);
				}

				// Get the data for the authority and find it in the database, if it exists.
				//
				string name = attrs["name"].Value;
				string abbr = attrs["abbr"].Value.ToUpper();
				string countryAbbr = attrs["country"].Value.ToUpper();
				bool scratch = true;
				if (attrs["scratch"] != null)
				{
					scratch = Boolean.Parse(attrs["scratch"].Value);
				}
				bool useFIERules = false;
				if (attrs["useFIERules"] != null)
				{
					useFIERules = Boolean.Parse(attrs["useFIERules"].Value);
				}
				bool showFred = false;
				if (attrs["showFred"] != null)
				{
					showFred = Boolean.Parse(attrs["showFred"].Value);
				}
				string defAgeAbbr = string.Empty;
				if (attrs["defAgeAbbr"] != null)
				{
					defAgeAbbr = attrs["defAgeAbbr"].Value.ToUpper();
				}
				string weaponRatings = string.Empty;
				if (attrs["weaponRatings"] != null)
				{
					weaponRatings = attrs["weaponRatings"].Value.ToUpper();
				}
				string refRatings = string.Empty;
				if (attrs["refRatings"] != null)
				{
					refRatings = attrs["refRatings"].Value.ToUpper();
				}
				int seasonEndMonth = 8;
				if (attrs["seasonEndMonth"] != null)
				{
					seasonEndMonth = Int32.Parse(attrs["seasonEndMonth"].Value);
				}
				int seasonEndDay = 31;
				if (attrs["seasonEndDay"] != null)
				{
					seasonEndDay = Int32.Parse(attrs["seasonEndDay"].Value);
				}

				bool created = false;
				bool updated = false;
				// Existing authorities are matched by abbreviation only, and the country is read
				// only when creating; Update never receives the country, so a changed country
				// attribute never reaches an existing authority.
				Authority? auth = authorityRepository.GetByAbbr(uow, abbr);
				if (auth == null)
				{
					created = true;
					Country? country = countryRepository.GetByAbbr(uow, countryAbbr);
					if (country == null)
					{
						s_log.InfoFormat("Country '{0}' not found for authority {1}.", countryAbbr, name);
					}

					auth = new Authority(name, abbr, country!, defAgeAbbr, scratch, weaponRatings,
						refRatings, seasonEndMonth, seasonEndDay, useFIERules, showFred);
					createdCount++;
				}
				else
				{
					updated = auth.Update(name, defAgeAbbr, scratch, weaponRatings, refRatings,
						seasonEndMonth, seasonEndDay, useFIERules, showFred);
					if (updated)
					{
						updatedCount++;
					}
				}

				uow.BeginTransaction();

				// If the authority has been updated, update it
				//
				if (created || updated)
				{
					authorityRepository.Persist(uow, auth);
				}

				// A new authority has no children yet, so the create path is used; the create
				// helpers reject in-file duplicates, while the update helpers match existing rows.
				if (created)
				{
					CreateDivisions(uow, auth, node, nsm);
					CreateAgeLimits(uow, auth, node, nsm);
					CreatePointLists(uow, auth, node, nsm);
				}
				else
				{
					UpdateDivisions(uow, auth, node, nsm);
					UpdateAgeLimits(uow, auth, node, nsm);
					UpdatePointLists(uow, auth, node, nsm);
				}

				uow.EndTransaction();
			}

			// Save the new value to the app settings table
			//
			uow.BeginTransaction();
			if (settings == null)
			{
				settings = new AppSetting("AuthRevision", "");
			}
			settings.Value = fileRevision.ToString();
			appSettingRepository.Persist(uow, settings);
			uow.EndTransaction();

			s_log.InfoFormat("Authorities: Updated {0}, created {1}", updatedCount, createdCount);
		}

		/// <summary>
		/// Create the divisions for a given authority.
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="auth">the Authority</param>
		/// <param name="rootNode">the root node</param>
		/// <param name="nsm">the XML namespace manager</param>
		private static void CreateDivisions(IUnitOfWork uow, Authority auth, XmlNode rootNode, XmlNamespaceManager nsm)
		{
			XmlNodeList? divs = rootNode.SelectNodes("ft:Divisions/ft:Division", nsm);
			if (divs == null)
			{
				return;
			}

			List<Division> created = new ();

			foreach (XmlNode node in divs)
			{
				if (node.Attributes is not { } attrs)
				{
					throw new FTException(FTErrorCode.Error_DivisionList);
				}

				// Gather the data.
				//
				string name = attrs["name"].Value;
				// Division and point list abbreviations keep their case, unlike country, authority
				// and age limit abbreviations.
				string abbr = attrs["abbr"].Value;

				// Only add non-duplicates to the list.
				//
				if (created.Any(d => String.Compare(d.Abbreviation, abbr, StringComparison.OrdinalIgnoreCase) == 0))
				{
					s_log.ErrorFormat("Divsion with duplicate abbreviation {0} in auth {1}", abbr, auth.Name);
					throw new FTException(FTErrorCode.Error_DivisionList);
				}

				Division div = new Division(name, abbr, auth);
				created.Add(div);
			}

			// For this authority, persist all the new divisions in the database.
			// 
			IDivisionRepository repository = IoC.Resolve<IDivisionRepository>();
			foreach (Division d in created)
			{
				repository.Persist(uow, d);
			}

			if (created.Count > 0)
			{
				s_log.InfoFormat("Created {0} divisions for {1}", created.Count, auth.Name);
			}
		}

		/// <summary>
		/// Update the divisions for a given authority.
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="auth">the Authority</param>
		/// <param name="rootNode">the root node</param>
		/// <param name="nsm">the XML namespace manager</param>
		private static void UpdateDivisions(IUnitOfWork uow, Authority auth, XmlNode rootNode, XmlNamespaceManager nsm)
		{
			XmlNodeList? divs = rootNode.SelectNodes("ft:Divisions/ft:Division", nsm);
			if (divs == null)
			{
				return;
			}

			IDivisionRepository repository = IoC.Resolve<IDivisionRepository>();
			foreach (XmlNode node in divs)
			{
				if (node.Attributes is not { } attrs)
				{
					throw new FTException(FTErrorCode.Error_DivisionList);
				}

				// Gather the data.
				//
				string name = attrs["name"].Value;
				string abbr = attrs["abbr"].Value;

				// Find existing
				//
				bool created = false;
				bool updated = false;
				// Same fallback as for countries: a division renamed by abbreviation is still
				// matched by its name within this authority.
				Division? div = repository.GetByAbbr(uow, auth, abbr);
				if (div == null)
				{
					div = repository.GetByName(uow, auth, name);
				}
				if (div == null)
				{
					created = true;
					div = new Division(name, abbr, auth);
				}
				else
				{
					updated = div.Update(name, abbr);
				}

				// If the division has been updated, update it
				//
				if (created || updated)
				{
					repository.Persist(uow, div);

					if (created)
					{
						s_log.InfoFormat("Update Authority {0}: Created division {1}", auth.Name, name);
					}
					if (updated)
					{
						s_log.InfoFormat("Update Authority {0}: Updated division {1}", auth.Name, name);
					}
				}
			}
		}

		/// <summary>
		/// Creates the age limits for a given authority.
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="auth">the Authority</param>
		/// <param name="rootNode">the root node</param>
		/// <param name="nsm">the XML namespace manager</param>
		private static void CreateAgeLimits(IUnitOfWork uow, Authority auth, XmlNode rootNode, XmlNamespaceManager nsm)
		{
			XmlNodeList? ages = rootNode.SelectNodes("ft:AgeLimits/ft:AgeLimit", nsm);
			if (ages == null)
			{
				return;
			}

			List<AgeLimit> created = new ();

			foreach (XmlNode node in ages)
			{
				if (node.Attributes is not { } attrs)
				{
					throw new FTException(FTErrorCode.Error_AgeLimitList);
				}

				// Ignore these.  They're handled in UpdateAgeLimits only.
				//
				if (attrs["delete"] != null)
				{
					continue;
				}

				// Gather the data.
				//
				string name = attrs["name"].Value;
				string shortName = attrs["shortName"].Value;
				string abbr = attrs["abbr"].Value.ToUpper();
				int minYearAdj = Int32.Parse(attrs["minYearAdj"].Value);
				int maxYearAdj = Int32.Parse(attrs["maxYearAdj"].Value);
				int endMonth = Int32.Parse(attrs["endMonth"].Value);
				int endDay = Int32.Parse(attrs["endDay"].Value);
				int seasonStart = Int32.Parse(attrs["seasonStart"].Value);
				ScoreSheetType ssType = (ScoreSheetType)Enum.Parse(typeof(ScoreSheetType), attrs["ssType"].Value);

				// Only add non-duplicates to the list.
				//
				if (created.Any(a => String.Compare(a.Abbreviation, abbr, StringComparison.OrdinalIgnoreCase) == 0))
				{
					s_log.ErrorFormat("AgeLimit with duplicate abbreviation {0} in auth {1}", abbr, auth.Name);
					throw new FTException(FTErrorCode.Error_AgeLimitList);
				}

				AgeLimit age = new AgeLimit(auth, name, shortName, abbr, minYearAdj, maxYearAdj, endMonth, endDay, seasonStart, ssType);
				created.Add(age);
			}

			// For this authority, persist all the new age limits in the database.
			// 
			IAgeLimitRepository repository = IoC.Resolve<IAgeLimitRepository>();
			foreach (AgeLimit a in created)
			{
				repository.Persist(uow, a);
			}

			if (created.Count > 0)
			{
				s_log.InfoFormat("Created {0} age limits for {1}", created.Count, auth.Name);
			}
		}

		/// <summary>
		/// Updates the age limits for a given authority.
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="auth">the Authority</param>
		/// <param name="rootNode">the root node</param>
		/// <param name="nsm">the XML namespace manager</param>
		private static void UpdateAgeLimits(IUnitOfWork uow, Authority auth, XmlNode rootNode, XmlNamespaceManager nsm)
		{
			XmlNodeList? ages = rootNode.SelectNodes("ft:AgeLimits/ft:AgeLimit", nsm);
			if (ages == null)
			{
				return;
			}

			IAgeLimitRepository repository = IoC.Resolve<IAgeLimitRepository>();
			List<AgeLimit> datesToDelete = new ();

			foreach (XmlNode node in ages)
			{
				if (node.Attributes is not { } attrs)
				{
					throw new FTException(FTErrorCode.Error_AgeLimitList);
				}

				// Either gather all the data, or find the entry in the database and delete it later.
				//
				string abbr = attrs["abbr"].Value.ToUpper();

				// Deletion needs the exact value "true"; any other value, or a missing one, treats
				// the entry as a normal upsert.
				if (attrs["delete"] != null && attrs["delete"].Value == "true")
				{
					AgeLimit? al = repository.GetByAbbr(uow, auth, abbr);
					if (al != null)
					{
						datesToDelete.Add(al);
					}
				}
				else
				{
					string name = attrs["name"].Value;
					string shortName = attrs["shortName"].Value;
					int minYearAdj = Int32.Parse(attrs["minYearAdj"].Value);
					int maxYearAdj = Int32.Parse(attrs["maxYearAdj"].Value);
					int endMonth = Int32.Parse(attrs["endMonth"].Value);
					int endDay = Int32.Parse(attrs["endDay"].Value);
					int seasonStart = Int32.Parse(attrs["seasonStart"].Value);
					ScoreSheetType ssType = (ScoreSheetType)Enum.Parse(typeof(ScoreSheetType), attrs["ssType"].Value);

					AgeLimit? ageLimit = repository.GetByAbbr(uow, auth, abbr);
					if (ageLimit == null)
					{
						ageLimit = new AgeLimit(auth, name, shortName, abbr, minYearAdj, maxYearAdj, endMonth, endDay, seasonStart, ssType);
						repository.Persist(uow, ageLimit);
						s_log.InfoFormat("Update Authority {0}: Created age limit {1}", auth.Name, name);
					}
					else
					{
						if (ageLimit.Update(name, shortName, minYearAdj, maxYearAdj, endMonth, endDay, seasonStart, ssType))
						{
							repository.Persist(uow, ageLimit);
						}
					}
				}
			}

			// Delete those scheduled for deletion.  If one is found, remove the age limit
			//  from any events that might be using it for a different season.
			//
			if (datesToDelete.Any())
			{
				IEventRepository eventRepository = IoC.Resolve<IEventRepository>();
				// All events are loaded once and reused for each deleted age limit.
				var events = eventRepository.GetAllUnsorted(uow).ToList();

				foreach (var del in datesToDelete)
				{
					foreach (var evt in events.Where(e => e.AgeLimit == del))
					{
						evt.AgeLimit = null;
						eventRepository.Persist(uow, evt);
					}

					s_log.InfoFormat("Update Authority {0}: Delete age limit {1} ({2})", auth.Name, del.Name,
						del.Abbreviation);
					repository.Delete(uow, del);
				}
			}
		}

		/// <summary>
		/// Creates the point lists for a given authority.
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="auth">the Authority</param>
		/// <param name="rootNode">the root node</param>
		/// <param name="nsm">the XML namespace manager</param>
		private static void CreatePointLists(IUnitOfWork uow, Authority auth, XmlNode rootNode, XmlNamespaceManager nsm)
		{
			XmlNodeList? lists = rootNode.SelectNodes("ft:PointLists/ft:PointList", nsm);
			if (lists == null)
			{
				return;
			}

			List<StandardPointList> created = new ();

			foreach (XmlNode node in lists)
			{
				if (node.Attributes is not { } attrs)
				{
					throw new FTException(FTErrorCode.Error_PointListList);
				}

				// Gather the data.
				//
				string name = attrs["name"].Value;
				string abbr = attrs["abbr"].Value;

				// Only add non-duplicates to the list.
				//
				if (created.Any(pkl => String.Compare(pkl.Abbreviation, abbr, StringComparison.OrdinalIgnoreCase) == 0))
				{
					s_log.ErrorFormat("PointList with duplicate abbreviation {0} in auth {1}", abbr, auth.Name);
					throw new FTException(FTErrorCode.Error_PointListList);
				}

				StandardPointList list = new StandardPointList(name, abbr, auth);
				created.Add(list);
			}

			// For this authority, persist all the new lists in the database.
			// 
			IPointListRepository repository = IoC.Resolve<IPointListRepository>();
			foreach (StandardPointList l in created)
			{
				repository.Persist(uow, l);
			}

			if (created.Count > 0)
			{
				s_log.InfoFormat("Created {0} point lists for {1}", created.Count, auth.Name);
			}
		}

		/// <summary>
		/// Updates the point lists for a given authority.
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="auth">the Authority</param>
		/// <param name="rootNode">the root node</param>
		/// <param name="nsm">the XML namespace manager</param>
		private static void UpdatePointLists(IUnitOfWork uow, Authority auth, XmlNode rootNode, XmlNamespaceManager nsm)
		{
			XmlNodeList? lists = rootNode.SelectNodes("ft:PointLists/ft:PointList", nsm);
			if (lists == null)
			{
				return;
			}

			IPointListRepository repository = IoC.Resolve<IPointListRepository>();
			foreach (XmlNode node in lists)
			{
				if (node.Attributes is not { } attrs)
				{
					throw new FTException(FTErrorCode.Error_PointListList);
				}

				// Gather the data.
				//
				string name = attrs["name"].Value;
				string abbr = attrs["abbr"].Value;

				// Find existing
				//
				StandardPointList? list = repository.GetByAbbr(uow, auth, abbr);
				if (list == null)
				{
					list = new StandardPointList(name, abbr, auth);
					repository.Persist(uow, list);

					s_log.InfoFormat("Update Authority {0}: Created point list {1}", auth.Name, name);
				}
			}
		}

		/// <summary>
		/// logging
		/// </summary>
		private static ILog s_log = LogManager.GetLogger(typeof(DatabaseDefaults));
	}
}
