using Xunit;

// Windows Forms under Mono keeps one X11 connection per process: forms and GL views made on
// several test threads at once interfere, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
