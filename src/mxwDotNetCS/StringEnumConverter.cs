/*
 * A type converter limits a string property to a drop-down of allowed values. For a single
 * PropertyBag property the list is that spec's StringVals. When several bags are selected at once,
 * the list is the intersection of every bag's values, kept in the order of the first bag's list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class StringEnumConverter : StringConverter
    {
        public StringEnumConverter()
        {

        }

        /// <summary>
        /// True restricts input to the listed values.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            string[] values = null;
            PropertyBag.PropertySpecDescriptor pd = context.PropertyDescriptor as PropertyBag.PropertySpecDescriptor;
            if (pd != null)
            {

                values = pd.GetPropertySpec().StringVals;

            }
            else
            {
                // Reached when the grid shows several objects at once; each bag is searched for a
                // spec with the same property name.
                PropertyBag[] bags = context.Instance as PropertyBag[];
                if (bags != null)
                {
                    List<string> valList = new List<string>();

                    for (int i = 0; i < bags.Length; i++)
                    {
                        PropertySpec spec = bags[i].Properties.Find(context.PropertyDescriptor.Name);
                        if (spec != null)
                        {

                            // Only the first bag's spec seeds the list, so if that bag lacks the
                            // property the result stays empty; for example, bags offering A, B, C
                            // and B, C, D leave B, C.
                            if (i == 0)
                            {
                                valList.AddRange(spec.StringVals);
                            }
                            else
                            {
                                List<string> specVals = new List<string>();
                                // Removals are collected first because removing from valList
                                // inside its own foreach would throw InvalidOperationException.
                                List<string> DeleteVals = new List<string>();
                                specVals.AddRange(spec.StringVals);
                                foreach (string name in valList)
                                {
                                    if (!specVals.Contains(name))
                                    {
                                        DeleteVals.Add(name);
                                    }
                                }

                                foreach (string name in DeleteVals)
                                {
                                    valList.Remove(name);
                                }
                            }
                        }
                    }
                    values = valList.ToArray();
                }
            }
            // values is null when neither path applies.
            return new TypeConverter.StandardValuesCollection(values);
        }
    }
}
