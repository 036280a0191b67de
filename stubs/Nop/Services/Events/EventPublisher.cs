// Stand-in for the shop host: the event publisher, handing each event to the registered consumers.
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Nop.Core;

namespace Nop.Services.Events
{
    /// <summary> Handles events of one type </summary>
    public interface IConsumer<T>
    {
        Task HandleEventAsync(T eventMessage);
    }

    /// <summary> Event publisher </summary>
    public interface IEventPublisher
    {
        Task PublishAsync<TEvent>(TEvent @event);
    }

    /// <summary> Publishes an event to every consumer of its type </summary>
    public class EventPublisher : IEventPublisher
    {
        private readonly IServiceProvider _serviceProvider;

        public EventPublisher(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public async Task PublishAsync<TEvent>(TEvent @event)
        {
            foreach (var consumer in _serviceProvider.GetServices<IConsumer<TEvent>>())
                await consumer.HandleEventAsync(@event);
        }
    }

    /// <summary> An entity was inserted </summary>
    public record EntityInsertedEvent<T>(T Entity) where T : BaseEntity;

    /// <summary> An entity was updated </summary>
    public record EntityUpdatedEvent<T>(T Entity) where T : BaseEntity;

    /// <summary> An entity was deleted </summary>
    public record EntityDeletedEvent<T>(T Entity) where T : BaseEntity;

    /// <summary> Entity events </summary>
    public static class EventPublisherExtensions
    {
        public static void EntityInserted<T>(this IEventPublisher eventPublisher, T entity) where T : BaseEntity
        {
            eventPublisher.PublishAsync(new EntityInsertedEvent<T>(entity)).Wait();
        }

        public static void EntityUpdated<T>(this IEventPublisher eventPublisher, T entity) where T : BaseEntity
        {
            eventPublisher.PublishAsync(new EntityUpdatedEvent<T>(entity)).Wait();
        }

        public static void EntityDeleted<T>(this IEventPublisher eventPublisher, T entity) where T : BaseEntity
        {
            eventPublisher.PublishAsync(new EntityDeletedEvent<T>(entity)).Wait();
        }
    }
}
