using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// The print element lists of the program (every class implementing IPrintableList), given
    /// the sessions to print, and the elements they create.
    /// </summary>
    public class PrintElementCatalog
    {
        private static List<Type> listTypes;

        private readonly List<IPrintableList> lists;

        /// <summary>
        /// Makes one of each list and gives it the sessions: CurrentSessions as they come,
        /// SortedSessions grouped by module and oldest first, and the database, to each list that
        /// has such a property.
        /// </summary>
        public PrintElementCatalog(IEnumerable<ISession> sessions, IDatabase database)
        {
            ISession[] current = (sessions ?? Enumerable.Empty<ISession>()).Where(session => session != null).ToArray();
            ISession[] sorted = current.OrderBy(session => (int)session.ModuleId.ToModuleIdEnum()).ThenBy(session => session.CreateDate).ToArray();
            lists = ListTypes.Select(type => (IPrintableList)Activator.CreateInstance(type)).ToList();
            foreach (IPrintableList list in lists)
            {
                SetProperty(list, "CurrentSessions", current);
                SetProperty(list, "SortedSessions", sorted);
                SetProperty(list, "Database", database);
            }
        }

        /// <summary>
        /// The element types of the lists of <paramref name="category"/>.
        /// </summary>
        public IEnumerable<Type> GetPrintables(Category category)
        {
            return lists.Where(list => list.Category == category).SelectMany(list => list.Printables ?? new Type[0]);
        }

        /// <summary>
        /// A new element of the type named <paramref name="typeName"/>, made by the list that has
        /// it; null when no list has it.
        /// </summary>
        public IPrintable Create(string typeName, bool withoutData)
        {
            foreach (IPrintableList list in lists)
            {
                Type type = (list.Printables ?? new Type[0]).FirstOrDefault(printable => printable.FullName == typeName);
                if (type != null)
                {
                    return list.Create(type, withoutData);
                }
            }

            return null;
        }

        private static IEnumerable<Type> ListTypes
        {
            get
            {
                if (listTypes == null)
                {
                    listTypes = AppDomain.CurrentDomain.GetAssemblies()
                        .Where(assembly => !assembly.IsDynamic)
                        .SelectMany(LoadableTypes)
                        .Where(IsPrintableList)
                        .ToList();
                }

                return listTypes;
            }
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(type => type != null);
            }
        }

        /// <summary>
        /// Whether <paramref name="type"/> is a list the catalog can make; false for a type that
        /// cannot be loaded (one whose fields name an assembly that is not there).
        /// </summary>
        private static bool IsPrintableList(Type type)
        {
            try
            {
                return type.IsClass && !type.IsAbstract && typeof(IPrintableList).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null;
            }
            catch (TypeLoadException)
            {
                return false;
            }
            catch (System.IO.FileNotFoundException)
            {
                return false;
            }
        }

        private static void SetProperty(IPrintableList list, string name, object value)
        {
            PropertyInfo property = list.GetType().GetProperty(name);
            if (property != null && property.CanWrite && (value == null || property.PropertyType.IsInstanceOfType(value)))
            {
                property.SetValue(list, value, null);
            }
        }
    }
}
