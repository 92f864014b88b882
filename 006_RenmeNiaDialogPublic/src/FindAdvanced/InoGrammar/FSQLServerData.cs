/*
 * Answers lookups against classifier data for a model, taken from FSQLArgCache. GetClassifierArgs3
 * resolves the stereotype, metaclass and profile names of a query into classifier objects, or into
 * a single placeholder element when none was given. GetPropertyDictionary and GetViews3 take such
 * a classifier list and gather the properties or views it offers. Both treat a lone placeholder as
 * a request for everything in the cache. GetViewTargets3 builds on GetViews3 and returns the
 * metaclasses, with their subclasses, that the matching views point to.
 */
namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    using System.Collections.Generic;
    using RenmeNia.API.icw2meta;
    using RenmeNia.API.srv;
    using RenmeNia.Dialog.Public.FindAdvanced.Util;
    using RenmeNia.Util;
    using RenmeNia.Util.Public;

    internal class FSQLServerData
    {
        /// <summary>
        /// Gets the classifier args.
        /// </summary>
        /// <param name="mdl">
        /// The model.
        /// </param>
        /// <returns>
        /// List of classifiers.
        /// </returns>
        internal static FSQLClassifierArgs GetClassifierArgs3(Model mdl, string stereotype, string metaclass, string profile)
        {
            // When only a metaclass is named, matching metaclasses are returned. When a stereotype
            // or profile name is given, stereotypes are filtered instead, and each null criterion
            // matches anything. Example: stereotype null, metaclass M and profile P return every
            // stereotype whose metaclass is named M and whose profile is named P.
            var result = new FSQLClassifierArgs();

            if (stereotype == null && metaclass == null && profile == null)
            {
                var dummy = new Arg_XFindSqlIntelliSenseElementsDummy();
                result.Add(dummy);
                return result;
            }

            var arg = FSQLArgCache.Get(mdl);

            // In this branch metaclass cannot be null, because the case with all three names null
            // has already returned.
            if (stereotype == null && profile == null)
            {
                foreach (var mclass in arg.SeqMetaClass)
                {
                    if (mclass.IsName3(metaclass))
                    {
                        result.Add(mclass);
                    }
                }
            }
            else
            {
                foreach (var stere in arg.SeqStereotype)
                {
                    if (stereotype == null || stere.IsName3(stereotype))
                    {
                        if (metaclass == null || stere.Metaclass.IsName3(metaclass))
                        {
                            if (profile == null || stere.Profile.IsName3(profile))
                            {
                                result.Add(stere);
                            }
                        }
                    }
                }
            }

            return result;
        }

		/// <summary>
		/// Gets the property dictionary.
		/// </summary>
		/// <returns></returns>
		internal static PropertyDictionary GetPropertyDictionary(Model mdl, FSQLClassifierArgs clsArgs)
		{
			var arg = FSQLArgCache.Get(mdl);
			var res = new PropertyDictionary();

			// A null or empty list yields an empty dictionary, but the cache has already been
			// fetched above.
			if (clsArgs == null || clsArgs.Count == 0)
			{
				return res;
			}

			// The lone placeholder collects every meta property, label, text and stereotype
			// property, plus the options of each type system, from the cache.
			if (clsArgs.Count == 1 && clsArgs[0] is Arg_XFindSqlIntelliSenseElementsDummy)
			{
				res.AddProperties(arg.SeqMetaProp);
				res.AddProperties(arg.SeqLabel);
				res.AddProperties(arg.SeqText);
				res.AddProperties(arg.SeqStProp);

				foreach (var ts in arg.SeqTypeSystem)
				{
					res.AddProperties(ts.SeqTsOption);
				}
			}
			else
			{
				// For real classifiers, the dictionary merges each classifier's own properties
				// with more. A stereotype adds its metaclass. A metaclass adds its stereotypes,
				// its subclasses and their stereotypes.
				foreach (var classifier in clsArgs)
				{
					res.AddProperties(classifier);

					var stereotype = classifier as ARG_XFindSqlIntelliSenseStereotype;

					if (stereotype != null)
					{
						res.AddProperties(stereotype.Metaclass);
					}

					var metaClass = classifier as ARG_XFindSqlIntelliSenseMetaClass;
					if (metaClass != null)
					{
						foreach (var st in metaClass.SeqStereotype)
						{
							res.AddProperties(st);
						}

						foreach (var sub in metaClass.SeqSub)
						{
							res.AddProperties(sub);

							foreach (var st in sub.SeqStereotype)
							{
								res.AddProperties(st);
							}
						}
					}
				}
			}

			return res;
		}

		/// <summary>
		/// Gets the viewlist.
		/// </summary>
		/// <returns></returns>
		internal static List<ARG_XFindSqlIntelliSenseView> GetViews3(Model mdl, FSQLClassifierArgs clsArgs, string viewName = null)
		{
			// Null or empty input yields a new empty list, not null.
			if (clsArgs == null || clsArgs.Count == 0)
			{
				return new List<ARG_XFindSqlIntelliSenseView>();
			}

			var arg = FSQLArgCache.Get(mdl);

			var res = new List<ARG_XFindSqlIntelliSenseView>();

            // With the placeholder, the result is every view in the cache whose name matches
            // viewName, or all views when viewName is null.
            if (clsArgs.Count == 1 && clsArgs[0] is Arg_XFindSqlIntelliSenseElementsDummy)
			{
				foreach (var view in arg.SeqMetaView)
				{
					if (viewName == null || view.IsName3(viewName))
					{
						res.Add(view);
					}
				}

				return res;
			}

			// A stereotype contributes the views of its metaclass. The Contains check keeps a view
			// reached through several classifiers from being listed more than once.
			foreach (var classifier in clsArgs)
			{
				ARG_XFindSqlIntelliSenseMetaClass metaClass;

				if (classifier is ARG_XFindSqlIntelliSenseStereotype)
				{
					metaClass = (classifier as ARG_XFindSqlIntelliSenseStereotype).Metaclass;
				}
				else
				{
					metaClass = classifier as ARG_XFindSqlIntelliSenseMetaClass;
				}

				if (metaClass != null)
				{
					foreach (var v in metaClass.SeqView)
					{
						// Entries of SeqView that are not ARG_XFindSqlIntelliSenseView objects are
						// skipped.
						var view = v as ARG_XFindSqlIntelliSenseView;

						if (view != null)
						{
							if (viewName == null || view.IsName3(viewName))
							{
								if (!res.Contains(view))
								{
									res.Add(view);
								}
							}
						}
					}
				}
			}

			return res;
		}

        /// <summary>
        /// Each matching view adds its MetaClassOut and that metaclass's subclasses. No duplicate
        /// check is made, so a metaclass reached through two views appears twice.
        /// </summary>
        internal static FSQLClassifierArgs GetViewTargets3(Model mdl, FSQLClassifierArgs elementList, string viewName)
        {
            FSQLArgCache.Get(mdl);
            var res = new FSQLClassifierArgs();

            var viewList = GetViews3(mdl, elementList, viewName);
            if (viewList == null)
            {
                return null;
            }

            foreach (var view in viewList)
            {
                res.Add(view.MetaClassOut);
                res.AddRange(view.MetaClassOut.SeqSub);
            }

            return res;
        }
    }
}
