/*
 * Base for view models that carry a success flag and a list of error messages. Status starts
 * false. Success sets it true and empties Errors, and the Error overloads set it false while
 * appending messages.
 */
using System;
using System.Collections.Generic;
using Hyperion.Common.Extensions;

namespace Hyperion.Common.Core
{
    public abstract class ViewModelBase
    {
        public Boolean Status { get; protected set; }
        public IList<String> Errors { get; protected set; }

        public Boolean HasErrors
        {
            get
            {
                return this.Errors.Count > 0;
            }
        }

        public ViewModelBase()
        {
            this.Status = false;
            this.Errors = new List<String>();
        }

        public void Success()
        {
            this.Status = true;
            this.Errors.Clear();
        }

        public void Error(params String[] errors)
        {
            this.Status = false;

            foreach (String error in errors)
            {
                this.Errors.Add(error);
            }
        }

        /// <summary>
        /// Appends each message that UnrollMessages yields for the exception, in that order.
        /// </summary>
        public void Error(Exception exception)
        {
            this.Status = false;

            foreach (String error in exception.UnrollMessages())
            {
                this.Errors.Add(error);
            }
        }

        /// <summary>
        /// Unlike the Error overloads, leaves Status as it is.
        /// </summary>
        public void AddError(String error)
        {
            this.Errors.Add(error);
        }
    }
}
