using System;

namespace App.Interfaces
{
    public interface IDateTimeService
    {
        DateTime Now { get; }
    }
}
